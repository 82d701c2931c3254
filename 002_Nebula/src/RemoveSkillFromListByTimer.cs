/*
 * Removes a named skill from a BaseSpaceObject after a delay set in Init, then destroys itself;
 * until Init runs, the -1 timer keeps it idle.
 */
using Nebula.Client;
using UnityEngine;

public class RemoveSkillFromListByTimer : MonoBehaviour
{

    BaseSpaceObject mBaseObj;
    string mName;

    float mTimer = -1.0f;

    public void Init(BaseSpaceObject _base, string name, float time)
    {
        mTimer = time;
        mBaseObj = _base;
        mName = name;
    }


    void End()
    {
        if (mBaseObj != null && mBaseObj.ThisItem.View != null)
        {
            mBaseObj.RemoveSkillFromList(mName);
        }

        Destroy(gameObject);
    }
    void Update()
    {

        // A time of zero or less passed to Init never triggers removal.
        if (mTimer != -1f && mTimer > 0f)
        {
            mTimer -= Time.deltaTime;

            if (mTimer <= 0.0f)
            {
                End();
            }
        }

    }
}
