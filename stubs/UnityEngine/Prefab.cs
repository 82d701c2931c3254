// Engine stand-in: reads a prefab, a small XML file:
//   <GameObject name="Panel" active="true">
//     <Component type="Full.Type.Name" field="value" .../>   value: literal, path in the prefab ("Panel/Close"), or res:Path/To/Asset
//     <Component type="..."><Field name="list"><Item>value</Item></Field>
//                           <Field name="onClick"><Listener target="path" component="Type" method="Name" arg=".."/></Field></Component>
//     <Component type="..."><Field name="pair" key="Key" value="Value"/></Component>   a serializable class's fields (in a list: <Item key=".." .../>)
//     <GameObject name="Child">...</GameObject>
//   </GameObject>
// The prefab is an asset: it is not in the scene until it is instantiated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Prefab
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Read(string file)
        {
            var pending = new List<Action>();
            var root = Build(XDocument.Load(file).Root, null, pending);
            foreach (var assign in pending) assign();
            return root;

            GameObject Build(XElement e, GameObject parent, List<Action> later)
            {
                var go = new GameObject((string)e.Attribute("name") ?? "GameObject", true);
                go.activeFlag = (string)e.Attribute("active") != "false";
                if (parent != null)
                {
                    go.transform.parentRef = parent.transform;
                    parent.transform.children.Add(go.transform);
                }
                foreach (var ce in e.Elements("Component"))
                {
                    Type type = FindType((string)ce.Attribute("type"));
                    Component c = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
                    later.Add(() => Assign(c, ce, go));
                }
                foreach (var child in e.Elements("GameObject")) Build(child, go, later);
                return go;
            }

            void Assign(Component c, XElement ce, GameObject owner)
            {
                GameObject prefabRoot = owner.transform.root.gameObject;
                foreach (var a in ce.Attributes().Where(a => a.Name != "type"))
                {
                    Set(c, a.Name.LocalName, type => Convert(a.Value, type, prefabRoot));
                }
                foreach (var fe in ce.Elements("Field"))
                {
                    Set(c, (string)fe.Attribute("name"), type => ConvertElement(fe, type, prefabRoot));
                }
            }
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
            return types[name] = t ?? throw new ArgumentException("Prefab component type not found: " + name);
        }

        private static void Set(object target, string member, Func<Type, object> value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                var p = t.GetProperty(member, all);
                var f = p == null ? t.GetField(member, all) : null;
                if (p == null && f == null) continue;
                Type type = p?.PropertyType ?? f.FieldType;
                if (typeof(UnityEventBase).IsAssignableFrom(type))
                {
                    ((UnityEventBase)(p != null ? p.GetValue(target) : f.GetValue(target))).AddPersistent((UnityEventBase)value(type));
                }
                else if (p != null) p.SetValue(target, value(type));
                else f.SetValue(target, value(type));
                return;
            }
            throw new ArgumentException("Prefab field not found: " + target.GetType().FullName + "." + member);
        }

        private static object ConvertElement(XElement fe, Type type, GameObject root)
        {
            if (typeof(UnityEventBase).IsAssignableFrom(type))
            {
                var ev = new UnityEvent();
                foreach (var l in fe.Elements("Listener"))
                {
                    GameObject target = Resolve((string)l.Attribute("target"), root);
                    Type componentType = l.Attribute("component") != null ? FindType((string)l.Attribute("component")) : null;
                    Object obj = componentType == null ? (Object)target : target.GetComponent(componentType);
                    ev.AddPersistent(obj, (string)l.Attribute("method"), (string)l.Attribute("arg"));
                }
                return ev;
            }
            if (!type.IsArray && !type.IsGenericType)
            {
                // A serializable class's fields are the element's other attributes.
                object value = Activator.CreateInstance(type);
                foreach (var a in fe.Attributes().Where(a => a.Name != "name")) Set(value, a.Name.LocalName, t => Convert(a.Value, t, root));
                return value;
            }
            Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            // An item with attributes is a serializable class or struct given by its fields.
            var items = fe.Elements("Item").Select(i => i.HasAttributes ? ConvertElement(i, element, root) : Convert(i.Value, element, root)).ToList();
            if (type.IsArray)
            {
                var array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                return array;
            }
            var list = (IList)Activator.CreateInstance(type);
            foreach (var item in items) list.Add(item);
            return list;
        }

        internal static object Convert(string s, Type type, GameObject root)
        {
            if (type == typeof(string) || type == typeof(object)) return s;
            if (type.IsEnum) return Enum.Parse(type, s, true);
            if (type == typeof(bool)) return bool.Parse(s);
            if (type.IsPrimitive) return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
            if (type == typeof(Vector2)) { var v = Floats(s); return new Vector2(v[0], v[1]); }
            if (type == typeof(Vector3)) { var v = Floats(s); return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f); }
            if (type == typeof(Quaternion)) { var v = Floats(s); return Quaternion.Euler(v[0], v[1], v[2]); }
            if (type == typeof(Color)) { var v = Floats(s); return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1f); }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (s.StartsWith("res:")) return Resources.Load(s.Substring(4), type);
                GameObject go = Resolve(s, root);
                if (type == typeof(GameObject)) return go;
                return go.GetComponent(type) ?? throw new ArgumentException("Prefab path " + s + " has no " + type.Name);
            }
            throw new ArgumentException("Prefab value of type " + type.FullName + " is not supported");
        }

        private static float[] Floats(string s) => s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();

        /// <summary>"." is the prefab's root; other paths go down from it.</summary>
        private static GameObject Resolve(string path, GameObject root)
        {
            if (path == "." || string.IsNullOrEmpty(path)) return root;
            var t = root.transform.Find(path) ?? throw new ArgumentException("Prefab path not found: " + path);
            return t.gameObject;
        }
    }
}
