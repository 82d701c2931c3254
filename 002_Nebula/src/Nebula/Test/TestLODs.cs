/*
 * Shows every LOD level of a target LODGroup as a label and lets the first level's transition
 * height be adjusted with a slider. Start caches the group, and OnGUI reads and writes it on every
 * GUI event.
 */
using UnityEngine;


namespace Nebula.Test
{
    public class TestLODs : MonoBehaviour
    {
        public GameObject testObject;
        LODGroup mLodGroup;
        void Start()
        {
            mLodGroup = testObject.GetComponent<LODGroup>();
        }

        void OnGUI()
        {
            LOD[] lods = mLodGroup.GetLODs();
            for (int i = 0; i < lods.Length; i++)
            {
                // Rows are stacked 30 pixels apart, so LOD 2's label is drawn at y = 60.
                GUI.Label(new Rect(10, i * 30, 300, 30), string.Format("lod: {0} height: {1} renderers count: {2}", i, lods[i].screenRelativeTransitionHeight, lods[i].renderers.Length).Color("yellow"));
            }
            // Indexes lods[0] directly, so the group needs at least one LOD. The slider limits the
            // height to the range 0 to 1.
            lods[0].screenRelativeTransitionHeight = GUI.HorizontalSlider(new Rect(300, 10, 300, 30), lods[0].screenRelativeTransitionHeight,0,1);
            // GetLODs hands back an array, so the edited height only takes effect once the array
            // is passed back through SetLODs.
            mLodGroup.SetLODs(lods);
        }
    }
}
