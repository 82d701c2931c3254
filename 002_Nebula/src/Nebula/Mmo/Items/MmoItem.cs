using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Nebula.Mmo.Items.Components;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Items
{
    /// <summary>
    /// A world object as a set of components. Each component arrives as a table holding "id" (the
    /// ComponentID, by number or name) and the component's fields (see the component classes); it
    /// is kept under the client's id of its kind.
    /// </summary>
    public class MmoItem
    {
        private readonly Dictionary<ComponentID, MmoBaseComponent> mComponents = new Dictionary<ComponentID, MmoBaseComponent>();

        public MmoItem(object[] components)
        {
            if (components != null)
            {
                SetComponents(components);
            }
        }

        /// <summary>Creates or updates one component per table; unknown kinds are skipped.</summary>
        public void SetComponents(object[] components)
        {
            foreach (object entry in components)
            {
                var info = entry as Hashtable;
                if (info == null || !info.ContainsKey("id"))
                {
                    continue;
                }
                var created = MmoBaseComponent.Create(info.GetEnum<ComponentID>("id"));
                if (created == null)
                {
                    continue;
                }
                MmoBaseComponent component;
                if (!mComponents.TryGetValue(created.componentID, out component))
                {
                    component = created;
                    mComponents.Add(component.componentID, component);
                }
                component.ParseInfo(info);
            }
        }

        public MmoBaseComponent GetMmoComponent(ComponentID id)
        {
            MmoBaseComponent component;
            return mComponents.TryGetValue(id, out component) ? component : null;
        }

        public T GetMmoComponent<T>() where T : MmoBaseComponent
        {
            foreach (var component in mComponents.Values)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        public bool HasComponent(ComponentID id)
        {
            return mComponents.ContainsKey(id);
        }
    }
}
