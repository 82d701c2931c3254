/*
 * On Start, registers the store and character selection panel prefabs under this canvas, picking
 * portrait or landscape prefab paths from the user setting. It then opens the store panel and
 * shows the in-app view on the main canvas. Create forwards to the registry, so it works only
 * after Start has initialized it.
 */
using System.Collections.Generic;
using Game.Space;
using Nebula.Resources;

namespace Nebula.UI
{
    public class StoreCanvas : Singleton<StoreCanvas>
    {
        public enum StorePanelType
        {
            CharacterSelection,
            Store
        }

        private readonly PrefabRegistry<StorePanelType> m_Prefabs = new PrefabRegistry<StorePanelType>();


        void Start()
        {
            if (!Unity.UserSettings.instance.isPortaitMode)
            {
                m_Prefabs.Initialize(transform, new Dictionary<StorePanelType, string>{
                { StorePanelType.Store, "Prefabs/UI/Store" },
                { StorePanelType.CharacterSelection, "Prefabs/UI/CharacterSelection"}
            }
                );
            }
            else
            {
                m_Prefabs.Initialize(transform, new Dictionary<StorePanelType, string>{
                { StorePanelType.Store, "Prefabs/UI/Portrait/Store_Portrait" },
                { StorePanelType.CharacterSelection, "Prefabs/UI/Portrait/CharacterSelection_Portrait"}
            }
                );
            }
            Create(StorePanelType.Store);
            MainCanvas.Get.Show(CanvasPanelType.InapView);
        }

        /// <summary>
        /// The optional arg is handed on to the registry unchanged, for the created panel to use.
        /// </summary>
        public UnityEngine.GameObject Create(StorePanelType panelType, object arg = null)
        {
            return m_Prefabs.Create(panelType, arg);
        }

    }
}
