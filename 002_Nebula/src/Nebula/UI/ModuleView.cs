/*
 * Shows one ship module as a selectable entry; Module returns the module last given to SetObject,
 * and null before the first call.
 */
using Game.Space;
using Nebula.Client;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Nebula.UI
{
    public class ModuleView : MonoBehaviour
    {
        public Toggle ModuleSelectToggle;

        public Text LevelText;

        public Image ModuleIcon;

        private ClientShipModule module;

        public void SetObject(ClientShipModule module, UnityAction<bool> toggleAction)
        {
            this.module = module;

            LevelText.text = module.level.ToString();
            ModuleIcon.overrideSprite = NRes.Get.sprites.SpriteModule(module.templateId);

            // Clearing first keeps a reused view from still firing the handler of a module it
            // showed before; a null action leaves the toggle with no script listener.
            ModuleSelectToggle.onValueChanged.RemoveAllListeners();

            if (toggleAction != null)
                ModuleSelectToggle.onValueChanged.AddListener(toggleAction);
        }

        public ClientShipModule Module()
        {
            return module;
        }
    }
}
