/*
 * Gives a ship a fading overlay material with a growing fresnel value, registered on its
 * BaseSpaceObject as "SkillInvise". Init appends a copy of this object's material to each module
 * renderer. Update fades its _Color alpha in, and once it is fully opaque swaps the overlay into
 * slot 0 of each renderer, saving the slot-0 material it replaces. The timer is not counted down
 * here, so the fade-out starts only after SetTime, AddTime or FinishEffect bring it to one second
 * or less. Reaching zero alpha calls End, which restores the saved materials or drops the appended
 * slot.
 */
using Nebula;
using Nebula.Client;
using System;
using System.Collections;
using UnityEngine;


public class SkillInvisible : MonoBehaviour {

    ArrayList mRenders;
    ArrayList mOldMaterials;


    float mFresnel;

    Color mColor;
    BaseSpaceObject mSpaceObject;
    int mMatIndex;
    int[] mMatOffsets;

    float mTiles = 1.0f;
    float mTimer = 2.0f;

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

    public void Init(Nebula.Mmo.Items.Item item)
    {
        gameObject.name = "SkillInvise";
        Material material = new Material(GetComponent<MeshRenderer>().material);
        mSpaceObject = item.View.GetComponent<BaseSpaceObject>();

        mSpaceObject.AddSkillToList("SkillInvise", this);


        mColor = material.GetColor("_Color");
        mColor.SetAlpha(0f);
        material.SetColor("_Color", mColor);


        ShipModel model = item.GetShipModel();

        ArrayList modelList = model.GetModules();
        mRenders = new ArrayList(modelList.Count);
        mOldMaterials = new ArrayList(modelList.Count);
        // These offsets follow the same shared-index scheme as LvlEffect while the overlay is
        // still appended; after the swap mMatIndex is 0 and the offsets are no longer used.
        mMatOffsets = new int[modelList.Count];

        if (model == null)
        {
            Debug.LogError("heal ship model null");
        }

        for (int i = 0; i < modelList.Count; i++)
        {

            GameObject gobj = (model.GetModule(i).GetModel()).GetChildrenWithName("model");

            Renderer render;


            if (gobj != null)
            {
                render = (model.GetModule(i).GetModel()).GetChildrenWithName("model").GetComponent<Renderer>();
            }
            else {
                render = model.GetModule(i).GetModel().GetComponentInChildren<Renderer>();
            }


            Material[] materials = new Material[render.materials.Length + 1];
            render.materials.CopyTo(materials, 0);
            mMatIndex = render.materials.Length;
            materials[mMatIndex] = material;
            render.materials = materials;
            mMatOffsets[i] = mMatIndex;

            mRenders.Add(render);

        }

        for (int i = 0; i < mMatOffsets.Length; i++)
        {
            mMatOffsets[i] -= mMatIndex;
        }

       
    }



    void End()
    {
        mSpaceObject.RemoveSkillFromList(gameObject.name);
        for (int i = 0; i < mRenders.Count; i++)
        {



            Renderer render = mRenders[i] as Renderer;
            
            // An empty mOldMaterials means the swap never happened, so the overlay is still the
            // last slot and is simply dropped.
            if (mOldMaterials.Count == 0)
            {
                Material[] materials = new Material[render.materials.Length - 1];

                for (int t = 0; t < render.materials.Length - 1; t++)
                {
                    materials[t] = render.materials[t];
                }
                
                render.materials = materials;

                MyTools.RecalcMaterialIndexes(mMatIndex, mSpaceObject, this);

            }
            else
            {
                Material[] materials = new Material[render.materials.Length];

                for (int j = 1; j < render.materials.Length; j++)
                {
                    materials[j] = render.materials[j];
                }
                // Restores the material that was moved out of slot 0, leaving the other slots as
                // they are.
                materials[0] = mOldMaterials[i] as Material;
                render.materials = materials;
            }


        }


        Destroy(gameObject);

    }

    public void FinishEffect()
    {
        // Drops the timer to the fade-out threshold, so the following frames fade the overlay out
        // and then call End.
        mTimer = 1.0f;
    }

    void Update()
    {


        if (mTimer <= 1.0f)
        {
            if (mColor.a > 0.0f)
            {
                mColor.a -= 0.05f;

                if (mColor.a <= 0.0f)
                {
                    mColor.a = 0.0f;
                    // End runs on the frame alpha first reaches zero, and Update returns so the
                    // reworked material arrays are not touched again.
                    End();
                    return;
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
                    if (mOldMaterials.Count == 0)
                    {
                        for (int i = 0; i < mRenders.Count; i++)
                        {



                            Renderer render = mRenders[i] as Renderer;
                            


                            Material[] materials = new Material[render.materials.Length - 1];
                            // Example: a renderer with [A, B] became [A, B, X] in Init; here it
                            // becomes [X, B], and A is saved for End.
                            materials[0] = render.materials[mMatIndex + mMatOffsets[i]];
                            for (int t = 1; t < render.materials.Length - 1; t++)
                            {
                                materials[t] = render.materials[t];
                            }

                            mOldMaterials.Add(render.materials[0]);
                            render.materials = materials;

                        }


                        MyTools.RecalcMaterialIndexes(mMatIndex, mSpaceObject, this);

                        // From here on the overlay sits at index 0 of every renderer.
                        mMatIndex = 0;
                    }
                    mColor.a = 1f;
                }
            }

            if (mColor.a == 1)
            {
                // Fresnel rises by 0.1 per frame while the overlay is fully opaque and stops
                // increasing once it reaches 5.
                if (mFresnel < 5f)
                {
                    mFresnel += 0.1f;
                }
            }
           


           

        }

        for (int i = 0; i < mRenders.Count; i++)
        {
            Renderer render = mRenders[i] as Renderer;

            // Before the swap the overlay is found through the offsets; after it, the overlay is
            // at mMatIndex.
            int index = mOldMaterials.Count == 0 ? mMatIndex + mMatOffsets[i] : mMatIndex;
            render.materials[index].SetColor("_Color", mColor);
            render.materials[index].SetFloat("_FPOW", mFresnel);

        }

    }



}
