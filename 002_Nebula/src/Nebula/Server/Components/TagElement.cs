/*
 * A key, value and tag type record, marked serializable so Unity can store it inside components.
 */
using UnityEngine;
using System;
using xsdNebula = Common;
namespace Nebula.Server.Components
{
    [Serializable]
    public class TagElement
    {
        public byte key;
        public string value;
        public xsdNebula.TagType tagType;
    }
}
