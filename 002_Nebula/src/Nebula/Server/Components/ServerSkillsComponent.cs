/*
 * Tags a scene object with the SKILLS component ID; it carries no settings of its own.
 */
using UnityEngine;


namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Skills")]
    public class ServerSkillsComponent : ServerComponent
    {
        public override Common.ComponentID componentID
        {
            get { return Common.ComponentID.SKILLS; }
        }
    }
}
