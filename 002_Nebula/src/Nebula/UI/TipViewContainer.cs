using System.Collections.Generic;
using UnityEngine;

namespace Nebula.UI
{
    /// <summary>
    /// The hint panel: each TipView.Data shown on it adds one hint view (a hint already on screen
    /// is not added twice); the panel closes when its last hint leaves.
    /// </summary>
    public class TipViewContainer : BaseView
    {
        public GameObject tipViewPrefab;
        public Transform content;

        private readonly Dictionary<string, TipView> mViews = new Dictionary<string, TipView>();

        public override void Setup(object objData)
        {
            var data = objData as TipView.Data;
            string tipId = data != null && data.tip != null ? data.tip.id : null;
            if (tipId != null && mViews.ContainsKey(tipId))
            {
                return;
            }
            GameObject obj = Instantiate(tipViewPrefab);
            obj.transform.SetParent(content, false);
            TipView view = obj.GetComponent<TipView>();
            if (tipId != null)
            {
                mViews[tipId] = view;
            }
            view.Setup(objData, this);
        }

        /// <summary>Forgets the hint's view (the view destroys itself); no hint left closes the panel.</summary>
        public void RemoveView(string tipId)
        {
            if (tipId != null)
            {
                mViews.Remove(tipId);
            }
            if (mViews.Count == 0 && MainCanvas.Get)
            {
                MainCanvas.Get.Destroy(CanvasPanelType.TipView);
            }
        }
    }
}
