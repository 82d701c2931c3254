/*
 * Gives an object a GUID-string id that is exported as database_id. The id is generated when the
 * component is created and is replaced if it is empty at export. RegenerateId issues a new one on
 * demand.
 */
using System;
using Common;
using UnityEngine;
using System.Xml.Linq;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Database Object")]
    public class ServerDatabaseObjectComponent : ServerComponent
    {
        public string databaseID = Guid.NewGuid().ToString();

        public override ComponentID componentID
        {
            get { return ComponentID.db_object; }
        }

        public override XElement ToXElement()
        {
            var componentElement = base.ToXElement();

            // An empty id would export no usable key. Export therefore logs an error and assigns a
            // fresh GUID, which also overwrites the stored field.
            if (string.IsNullOrEmpty(databaseID))
            {
                Debug.LogErrorFormat("Object: {0} no database ID, generate new...", name);
                databaseID = Guid.NewGuid().ToString();
            }

            componentElement.SetAttributeValue("database_id", databaseID);

            return componentElement;
        }

        public void RegenerateId()
        {
            // Replaces the current id outright, so the previously exported value no longer matches
            // this object.
            databaseID = Guid.NewGuid().ToString();
        }
    }
}
