/*
 * Keeps at most one live instance per CanvasPanelType in a dictionary, and creates, reuses and
 * destroys panel objects under the canvas transform. Show either reruns Setup on an existing
 * instance's BaseView or instantiates the prefab from NRes, sets it up, parents it and records it.
 * Destroy calls OnWillDestroy before it destroys the object and drops the entry.
 * ActionProgressView is handled apart: each Show adds a new instance to the ActionProgressLayout,
 * and Destroy removes completed entries there. Visibility changes go out through a static event,
 * and Create picks the portrait or landscape subclass that supplies prefab paths.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

namespace Nebula.UI
{
    public abstract class CanvasUIManager
    {
        /// <summary>
        /// A stored object may have been destroyed elsewhere, and Unity then makes it compare equal
        /// to null. That is why reads check values before using them.
        /// </summary>
        private readonly Dictionary<CanvasPanelType, GameObject> mExistingViews = new Dictionary<CanvasPanelType, GameObject>();

        private IUICanvas mCanvas;

        /// <summary>
        /// The event is static, so subscribers hear changes from every manager instance.
        /// </summary>
        public static event Action<CanvasPanelType, bool> PanelVisibilityChanged;

        public abstract void Setup();

        public CanvasUIManager(IUICanvas canvas)
        {
            mCanvas = canvas;
        }

        public IModalView GetTopModalView()
        {
            // Only tracked panels whose root has a MonoBehaviour implementing IModalView are
            // candidates.
            var viewList = new List<Component>();
            foreach(var pair in mExistingViews) 
            {
                if(pair.Value != null) 
                {
                    var component = GetModalViewComponent(pair.Value);
                    if(component != null) 
                    {
                        viewList.Add(component);
                    }
                }
            }

            int index = -1;
            // Starting at -1 lets a panel at sibling index 0 still win. For indices 2, 5 and 3,
            // the panel at 5, drawn last, is returned.
            int highestSiblingIndex = -1;

            for(int i=0; i < viewList.Count; ++i)
            {
                var itemIndex = viewList[i].transform.GetSiblingIndex();
                if(itemIndex > highestSiblingIndex) 
                {
                    highestSiblingIndex = itemIndex;
                    index = i;
                }
            }

            if(index >= 0) 
			{
                return viewList[index] as IModalView;
			}

            return null;
        }

        private Component GetModalViewComponent(GameObject obj)
        {
            // Searches only the root object's components, not its children.
            var components = obj.GetComponents(typeof(MonoBehaviour));
            foreach(var comp in components) 
            {
                if(comp is IModalView)
                {
                    return comp;
                }
            }
            return null;
        }

        public void Show(CanvasPanelType panelType, object arg = null, Action willDestroyAction = null)
        {
            if (panelType == CanvasPanelType.ActionProgressView)
            {
                ShowActionView(arg, willDestroyAction);
                return;
            }

            // A recorded live instance is set up again with the new argument. If its object was
            // destroyed, the call returns without recreating it until Exists drops the stale
            // entry.
            if (mExistingViews.ContainsKey(panelType))
            {
                if (mExistingViews[panelType] != null)
                {
                    var view = mExistingViews[panelType].GetComponentInChildren<BaseView>();
                    if (view)
                    {
                        view.SetWillDestroyHandler(willDestroyAction);
                        view.Setup(arg);
                    }
                }
                return;
            }

            // A panel type with no registered prefab is ignored, and no event is raised.
            if (!NRes.Get.ui.HasPrefab(panelType))
            {
                return;
            }

            GameObject obj = null;
            try
            {
                // An ArgumentException during creation is only logged, and the panel is not
                // recorded.
                obj = GameObject.Instantiate(NRes.Get.ui.GetPrefab(panelType));
                var comp = obj.GetComponentInChildren<BaseView>();
                if (comp != null)
                {
                    comp.Setup(arg);
                    comp.SetWillDestroyHandler(willDestroyAction);
                }

                // With worldPositionStays false, the prefab keeps its local layout relative to the
                // canvas.
                obj.transform.SetParent(mCanvas.myTransform, false);
                mExistingViews.Add(panelType, obj);
            }
            catch (System.ArgumentException)
            {
                Debug.LogErrorFormat("exception: not founded prefab: {0}", panelType);
            }

            EvtPanelVisibilityChanhed(panelType, true);
        }

        public void Destroy(CanvasPanelType panelType)
        {
            if (panelType == CanvasPanelType.PieMenu)
            {
                Debug.Log("DESTROY PIE MENU");
            }

            if (panelType == CanvasPanelType.ActionProgressView)
            {
                // Action progress views are never stored in the dictionary, so they are removed
                // through the layout instead.
                mCanvas.actionProgressParent.GetComponentInChildren<ActionProgressLayout>().RemoveCompleted();
                return;
            }

            if (!mExistingViews.ContainsKey(panelType))
            {
                return;
            }

            // The hide event fires only for a live object, but the entry is removed either way.
            if (mExistingViews[panelType] != null)
            {
                var comp = mExistingViews[panelType].GetComponentInChildren<BaseView>();
                if (comp)
                {
                    comp.OnWillDestroy();
                }

                GameObject.Destroy(mExistingViews[panelType]);
                EvtPanelVisibilityChanhed(panelType, false);
            }

            mExistingViews.Remove(panelType);
        }

        public bool Exists(CanvasPanelType panelType)
        {
            var exists = mExistingViews.ContainsKey(panelType);
            if (exists)
            {
                // Unity's bool conversion reads a destroyed object as false, so stale entries are
                // pruned here.
                exists = mExistingViews[panelType];
                if (!exists)
                {
                    mExistingViews.Remove(panelType);
                }
            }
            return exists;
        }

        public GameObject GetView(CanvasPanelType panelType)
        {
            GameObject ret = null;
            // Returns null for an unrecorded type; a recorded but destroyed object comes back as
            // the stored reference.
            mExistingViews.TryGetValue(panelType, out ret);
            return ret;
        }

        public GameObject GetMiscPrefab(string key)
        {
            return NRes.Get.ui.GetMiscPrefab(key);
        }

        public void DestroyAll()
        {
            foreach (var pair in mExistingViews)
            {
                if (pair.Value)
                {
                    // Looks for the BaseView on the object and its parents. No visibility events
                    // are raised here.
                    var comp = pair.Value.GetComponentInParent<BaseView>();
                    if (comp)
                    {
                        comp.OnWillDestroy();
                    }
                    GameObject.Destroy(pair.Value);
                }
            }

            // The dictionary is cleared after the loop, because it cannot change while it is being
            // enumerated.
            mExistingViews.Clear();
        }

        public void DisableAll()
        {
            foreach (var pair in mExistingViews)
            {
                if (pair.Value)
                {
                    // Entries are kept, so EnableAll can reactivate the same objects; neither
                    // method raises visibility events.
                    pair.Value.SetActive(false);
                }
            }
        }

        public void EnableAll()
        {
            Debug.Log("Enable UI called on UIMgr()");
            foreach (var pair in mExistingViews)
            {
                if (pair.Value)
                {
                    pair.Value.SetActive(true);
                }
            }
        }

        protected void ShowActionView(object arg = null, Action willDestroyAction = null)
        {
            // Each call makes a new untracked instance, so several progress views can be shown at
            // once.
            var obj = GameObject.Instantiate(NRes.Get.ui.GetPrefab(CanvasPanelType.ActionProgressView));
            if (obj.GetComponentInChildren<BaseView>() != null)
            {
                obj.GetComponentInChildren<BaseView>().Setup(arg);
                obj.GetComponentInChildren<BaseView>().SetWillDestroyHandler(willDestroyAction);
            }

            mCanvas.actionProgressParent.GetComponent<ActionProgressLayout>().Add(obj.GetComponentInChildren<Nebula.UI.ActionProgressView>());
            // Moving the parent to the end of its sibling list draws the progress views above the
            // canvas's other children.
            mCanvas.actionProgressParent.transform.SetAsLastSibling();
        }

        protected void AddPath(CanvasPanelType type, string path)
        {
            // These helpers pass registrations to NRes.Get.ui, which Show and GetMiscPrefab then
            // read from.
            NRes.Get.ui.AddPath(type, path);
        }

        protected void PreloadMisc(string key, string path)
        {
            NRes.Get.ui.PreloadMisc(key, path);
        }

        public class PanelHubPrefabPath
        {
            public Nebula.UI.Base.PanelHubBase.ViewType viewType;
            public string path;
        }

        public class UIPrefabPath
        {
            public CanvasPanelType panelType;
            public string path;
        }

        public class UIPrefab
        {
            public CanvasPanelType panelType;
            public GameObject prefab;
        }

        public class UIMiscPrefab
        {
            public string key;
            public string path;
            public GameObject prefab;
        }

        public class UIInstance
        {
            public CanvasPanelType panelType;
            public GameObject instance;
        }

        public class FoundedInstance
        {
            public UIInstance result;
            public int index;

            /// <summary>
            /// An index of -1 or below means no instance was found.
            /// </summary>
            public bool exists { get { return index >= 0; } }
        }

        public class PanelHubPrefab
        {
            public Nebula.UI.Base.PanelHubBase.ViewType viewType;
            public GameObject prefab;
        }

		/// <summary>
		/// Subclasses provide the tables that map panel and hub types to prefab paths.
		/// </summary>
		public abstract CanvasUIManager.UIPrefabPath[] uiPrefabs { get; }
		public abstract CanvasUIManager.PanelHubPrefabPath[] panelHubPrefabs { get; }

        public static CanvasUIManager Create(IUICanvas canvas, bool isPortrait)
        {
            if (isPortrait)
            {
                return new PortraitCanvasUIManager(canvas);
            }

            return new LandscapeCanvasUIManager(canvas);
        }        

        private static void EvtPanelVisibilityChanhed(CanvasPanelType type, bool visible)
        {
            // The null check skips raising the event when nothing is subscribed.
            if(PanelVisibilityChanged != null) PanelVisibilityChanged(type, visible);
        }
    }
}
