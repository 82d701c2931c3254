/*
 * Overlays a scrolling, fading material on each module renderer of an item's ship for a timed
 * period. Init registers the effect on the ship's BaseSpaceObject under "LvlEffect" and appends
 * one tinted material to each renderer. Update fades the tint in while more than one second
 * remains, fades it out over the last second, scrolls the texture, and calls End when the timer
 * runs out. End unregisters the effect, passes mMatIndex to MyTools.RecalcMaterialIndexes, strips
 * the last material slot from each renderer, and destroys this object.
 */
using Nebula;
using Nebula.Client;
using System;
using System.Collections;
using UnityEngine;

public class LvlEffect : MonoBehaviour {

    ArrayList mRenders;
    Color mColor;
    BaseSpaceObject mSpaceObject;
    int mMatIndex;
    /// <summary>
    /// Per-renderer position of the appended material relative to mMatIndex, so one shared index
    /// plus an offset finds it on each renderer.
    /// </summary>
    int[] mIndexOffsets;

    float mTiles = 1.0f;
    float mTimer = 2.5f;

    public float GetTimer()
    {
        return mTimer;
    }


    public void AddTime(float t)
    {
        mTimer += t;
    }

    public void SetTime(float t)
    {
        mTimer = t;
    }

    public void SetMatIndex(int n)
    {
        mMatIndex = n;
    }

    public int GetMatIndex()
    {
        return mMatIndex;
    }

    public void Init(Nebula.Mmo.Items.Item item, float timer)
    {
        mTimer = timer;

        gameObject.name = "LvlEffect";
        mSpaceObject = item.View.GetComponent<BaseSpaceObject>();
        // Only one LvlEffect per space object: a second one destroys itself here before touching
        // any renderer.
        if (mSpaceObject.GetSkillFromList("LvlEffect") != null)
        {
            Destroy(gameObject);
            return;
        }
        mSpaceObject.AddSkillToList("LvlEffect", this);
        // Copy of this object's own MeshRenderer material, with tint alpha zeroed so the overlay
        // starts invisible and fades in.
        Material material = new Material(GetComponent<MeshRenderer>().material);

        mColor = material.GetColor("_TintColor");
        mColor.SetAlpha(0f);
        material.SetColor("_TintColor", mColor);

        ShipModel model = item.GetShipModel();

        ArrayList modelList = model.GetModules();
        mRenders = new ArrayList(modelList.Count);
        mIndexOffsets = new int[modelList.Count];

        if (model == null)
        {
            Debug.LogError("heal ship model null");
        }

        for (int i = 0; i < modelList.Count; i++)
        {
            // Prefers a child named "model" on the module; otherwise falls back to the first
            // Renderer found under it.
            GameObject gobj = (model.GetModule(i).GetModel()).GetChildrenWithName("model");

            Renderer render;


            if (gobj != null)
            {
                render = (model.GetModule(i).GetModel()).GetChildrenWithName("model").GetComponent<Renderer>();
            }
            else
            {
                render = model.GetModule(i).GetModel().GetComponentInChildren<Renderer>();
            }


            Material[] materials = new Material[render.materials.Length + 1];
            render.materials.CopyTo(materials, 0);
            // Kept from the last module processed; Update offsets it per renderer.
            mMatIndex = render.materials.Length;
            mIndexOffsets[i] = mMatIndex;
            materials[mMatIndex] = material;
            render.materials = materials;
            mRenders.Add(render);
        } 

        // Example: renderers holding 2 and 3 materials get their overlay at slots 2 and 3,
        // mMatIndex ends at 3, and the offsets become -1 and 0.
        for (int i = 0; i < mIndexOffsets.Length; i++)
        {
            mIndexOffsets[i] -= mMatIndex;
        }

       
    }



    void End()
    {
      
          
        mSpaceObject.RemoveSkillFromList(gameObject.name);
        MyTools.RecalcMaterialIndexes(mMatIndex, mSpaceObject, this);
   
        // Each renderer keeps all slots except the last one, which is the position the overlay was
        // appended at.
        for (int i = 0; i < mRenders.Count; i++)
        {
            Renderer render = mRenders[i] as Renderer;

          

          
            Material[] materials = new Material[render.materials.Length - 1];

            for (int t = 0; t < render.materials.Length - 1; t++)
            {
                materials[t] = render.materials[t];
            }
            
                render.materials = materials;


        }


        Destroy(gameObject);

    }

    void Update()
    {


        // Scrolls by a fixed step per frame rather than per second, wrapping to 0 once it reaches
        // 10.
        mTiles += 0.01f;

        if (mTiles >= 10)
        {
            mTiles = 0f;
        }

        // Alpha moves 0.05 per frame, so a full fade takes 20 frames; _CutOutLightCore below is
        // set to the inverse of alpha.
        if (mTimer <= 1.0f)
        {
            if (mColor.a > 0.0f)
            {
                mColor.a -= 0.05f;

                if (mColor.a <= 0.0f)
                {
                    mColor.a = 0.0f; 
                }
            }
        }
        else
        {
            if (mColor.a < 1f)
            {
                mColor.a += 0.05f;

                if (mColor.a >= 1f)
                {
                    mColor.a = 1f;
                }
            }
        
        

        }

        for (int i = 0; i < mRenders.Count; i++)
        {
            Renderer render = mRenders[i] as Renderer;
            int index = mMatIndex + mIndexOffsets[i];
            render.materials[index].mainTextureOffset = new Vector2(1f, mTiles);
            render.materials[index].SetColor("_TintColor", mColor);
            render.materials[index].SetFloat("_CutOutLightCore", 1f - mColor.a);

                   }

        if (mTimer > 0)
        {
            mTimer -= Time.deltaTime;
        }
        else
        {
            End();
        }
    }



}
