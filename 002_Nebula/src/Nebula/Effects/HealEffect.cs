using Nebula.Mmo.Items;
using UnityEngine;

namespace Nebula.Effects
{
    /// <summary>
    /// The heal glow on a ship for a time. It is the ship's "SkillHeal" skill while it runs and
    /// holds the index of its overlay material among the ship's materials (see
    /// MyTools.RecalcMaterialIndexes); when the time is over it takes itself off the ship.
    /// </summary>
    public class HealEffect : MonoBehaviour
    {
        private BaseSpaceObject mSpaceObject;
        private int mMatIndex;
        private float mTimer;

        public Color color { get; private set; }

        /// <summary>Path of the overlay material.</summary>
        public string material { get; private set; }

        public void Init(Item item, Color color, string material, float time)
        {
            this.color = color;
            this.material = material;
            mTimer = time;
            gameObject.name = "SkillHeal";
            mSpaceObject = item.View ? item.View.GetComponent<BaseSpaceObject>() : null;
            if (mSpaceObject)
            {
                mSpaceObject.AddSkillToList("SkillHeal", this);
            }
        }

        public float GetTimer()
        {
            return mTimer;
        }

        public void SetTime(float time)
        {
            mTimer = time;
        }

        public int GetMatIndex()
        {
            return mMatIndex;
        }

        public void SetMatIndex(int index)
        {
            mMatIndex = index;
        }

        void Update()
        {
            if (mTimer > 0f)
            {
                mTimer -= Time.deltaTime;
                return;
            }
            if (mSpaceObject)
            {
                mSpaceObject.RemoveSkillFromList("SkillHeal");
                MyTools.RecalcMaterialIndexes(mMatIndex, mSpaceObject, this);
            }
            Destroy(gameObject);
        }
    }
}
