/*
 * Runs a timed visual effect on its own mesh. Init gives it a tinted copy of a loaded material and
 * must run before Update, which uses that material. Each frame, Update scrolls the texture, fades
 * the tint and counts the timer down, then destroys the object once the timer is no longer
 * positive.
 */
using UnityEngine;
using static MyTools;
public class SkillSpeedD : MyEffectTime
{
	float mTiles = 0;
	Material[] mMat;
	BaseSpaceObject mSpaceObject;
	Color mColor;
	float mTimer = 2.5f;
	public SkillSpeedD()
	{
	}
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
	public void Init(Color _color ,float timer,string res)
	{
		mTimer = timer;
		this.gameObject.name = "SkillSpeedD";
		mColor = _color;
		mMat = new Material[1];
		mMat[0] = new Material(Resources.Load(res) as Material);
		mMat[0].SetColor("_TintColor", mColor);
		mMat[0].mainTextureOffset = new Vector2(0, 0);
		this.gameObject.GetComponent<MeshRenderer>().materials = mMat;
	
	}
	private void End()
	{
		Destroy(this.gameObject);
	}
	void Update()
	{
		// The offset grows 0.4 per second and wraps to 0, so the texture loops about every 2.5
		// seconds.
		mTiles += 0.4f * Time.deltaTime;
		if (mTiles >= 1.0f)
		{
			mTiles = 0.0f;
		}
		// In the last second, alpha falls by 0.01 per frame; before that, it rises toward 1 at the
		// same rate.
		if (mTimer <= 1 )
		{
			if (mColor.a > 0)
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
			if (mColor.a < 1)
			{
				mColor.a += 0.01f;
				if (mColor.a >= 1.0f)
				{
					mColor.a = 1.0f;
				}
			}
		}
		mMat[0].mainTextureOffset = new Vector2(mTiles, mTiles);
		mMat[0].SetColor("_TintColor", mColor);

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
