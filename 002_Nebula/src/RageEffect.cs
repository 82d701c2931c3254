/*
 * Scrolls one or two copies of a loaded material across this object's mesh, tinted with a given
 * color. The color's alpha fades up to 0.15 while the inherited timer is above one second and back
 * to zero after that. Init must run first, because it sets up the materials that Update animates
 * each frame.
 */
using Nebula.Client;
using UnityEngine;
using static MyTools;

public class RageEffect : MyEffectTime {



    float mTiles = 0.0f;

    float mVel = 0.4f;


    Material[] mMat;

    bool isSingleMat = false;

    BaseSpaceObject mSpaceObject;

    Color mColor;

    public float GetTimer()
    {
        return timer;
    }

    public void AddTime(float t)
    {
        timer += t;
    }

    public void SetTime(float t)
    {
        timer = t;
    }




    public void Init(Color _color, string res, bool singleMat = false, int vel = 0)
    {

        isSingleMat = singleMat;

        gameObject.name = "RageEffect";

        // The int velocity replaces the 0.4 default, so vel 0 leaves the texture still; only the
        // single-material case maps vel 1 to -0.4.
        mVel = vel;

        int len = 2;

        mColor = _color;
        if (isSingleMat) len = 1;

        mMat = new Material[len];

        mMat[0] = new Material(Resources.Load(res) as Material);

        if (!isSingleMat)
        {
            mMat[1] = new Material(Resources.Load(res) as Material);
            mMat[1].SetColor("_TintColor", mColor);
            // The second copy starts one full texture height offset and scrolls opposite to the
            // first, since Update sets its offset to 1 - mTiles.
            mMat[1].mainTextureOffset = new Vector2(0,1);
        }

      

        mMat[0].SetColor("_TintColor", mColor);

        mMat[0].mainTextureOffset = new Vector2(0, 0);


        gameObject.GetComponent<MeshRenderer>().materials = mMat;

       
        if (singleMat)
        {
            if (vel == 1) mVel = -0.4f;
        }

    }



    void End()
    {




        Destroy(gameObject);
    }


    void Update()
    {


        mTiles += mVel * Time.deltaTime;

        if (mTiles >= 1f)
        {
            mTiles = 0f;
        }


        // Alpha steps 0.01 per frame, so reaching 0.15 takes 15 frames.
        if (timer <= 1.0f)
        {
            if (mColor.a > 0.0f)
            {
                mColor.a -= 0.01f;

                if (mColor.a <= 0.0f)
                {
                    mColor.a = 0.0f;
                }
            }
        }
        else
        {
            if (mColor.a < 0.15f)
            {
                mColor.a += 0.01f;

                if (mColor.a >= 0.15f)
                {
                    mColor.a = 0.15f;
                }
            }



        }

        mMat[0].mainTextureOffset = new Vector2(0, mTiles);
        mMat[0].SetColor("_TintColor", mColor);

        if (!isSingleMat)
        {
            mMat[1].mainTextureOffset = new Vector2(0, 1 - mTiles);
            mMat[1].SetColor("_TintColor", mColor);

        }
    }



}
