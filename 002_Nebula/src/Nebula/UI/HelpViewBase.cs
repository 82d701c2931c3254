/*
 * Builds the modal help screen. Setup stores an optional target section; Start creates one
 * HelpSectionView per help section from the NRes resources and opens the requested subsection.
 * Escape or the close button destroys the Help panel. Subclasses supply how section and subsection
 * titles are shown.
 */
using Nebula.Client.Help;
using Nebula.Keyboard;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
    abstract public class HelpViewBase : BaseView, IModalView
    {
        public Text sectionText;
        public Button closeButton;
        public GameObject sectionViewPrefab;
        public Transform content;
        protected Data data;

        protected readonly List<HelpSectionView> mSectionViews = new List<HelpSectionView>();

        public class Data
        {
            public string sectionId;
            public string subSectionId;
        }

        /// <summary>
        /// A non-null argument that is not a Data instance still leaves data null. Setup must run
        /// before Start for the target section to be used.
        /// </summary>
        public override void Setup(object data)
        {
            if(data != null)
            {
                this.data = data as Data;
            }
            else
            {
                this.data = null;
            }
        }



        public virtual void Start()
        {
            mSectionViews.Clear();
            foreach (HelpSection section in Game.Space.Singleton<NRes>.Get.raw.help.sections)
            {
                GameObject go = Instantiate(sectionViewPrefab);
                go.transform.SetParent(content, false);
                HelpSectionView view = go.GetComponent<HelpSectionView>();
                view.Init(this, section);
                mSectionViews.Add(view);
            }
            if (data != null)
            {
                Activate(data.sectionId, data.subSectionId);
            }

            closeButton.SetSingleListener(()=>OnCloseButton());
        }

        void OnCloseButton()
        {
            Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.Help);
        }

        /// <summary>
        /// Only the first view whose sectionId matches is activated; with no match nothing changes.
        /// </summary>
        void Activate(string sectionID, string subSectionID)
        {
            foreach (var sectionView in mSectionViews)
            {
                if (sectionView.sectionId != sectionID)
                {
                    continue;
                }
                sectionView.ActivatesubSection(subSectionID);
                break;
            }
        }

        /// <summary>
        /// Escape is routed through the close button, so it takes the same path as a click. Without
        /// a close button the key is ignored.
        /// </summary>
        public void OnCommand(KeyboardCommand command)
        {
            if (command.code != KeyCode.Escape)
            {
                return;
            }
            if (!closeButton)
            {
                return;
            }
            closeButton.SubmitMe();
        }
        public abstract void SetSubSection(string text);

        public abstract void SetSection(string text);
    }
}
