/*
 * A second bullet phase that waits one second while it has a target and has started, then spawns a
 * finish effect and splits into numParts sub-shots loaded from the mType prefab path. Each
 * sub-shot receives an equal share of the damage, a random speed, a copy of this shot's first line
 * if there is one, and a first phase turned by a random angle to spread the shots out. This shot
 * then ends its own effect. The fire info, damage, target, lines, splash and bullet type come from
 * the BulletSecondPhase base.
 */
using UnityEngine;

namespace Nebula.Effects
{
public class BulletSecondPhaseHuman1 : BulletSecondPhase
{
	float mLocalTimer = 1.0f;
	/// <summary>
	/// Kept as a float, so the damage split and the half-count comparison below use float division.
	/// </summary>
	float numParts = 4;
	string mType = "Effects/Beam_pre33_1";

	public void SetNumParts(int n)
	{
		numParts = n;
	}
	public void SetType(string n)
	{
		mType = n;
	}

	private void StartNextPhase(GameObject lastLine)
	{
		if (numParts == 0)
			return;

		for (int i = 0; i < numParts; i++)
		{
			var subShot = Instantiate(NRes.Get.prefabsEffects.Get(mType), transform.position, transform.rotation) as GameObject;
			if(lastLine != null)
			{
				var line = Instantiate(lastLine, transform.position, transform.rotation) as GameObject;
				// The line copy goes under the sub-shot's "Bullet" child, and the "LinePos" child
				// is removed.
				line.transform.SetParent(SpaceExtensions.GetChildrenWithName(subShot, "Bullet").transform);
				var linePos = SpaceExtensions.GetChildrenWithName(subShot, "LinePos");
				Destroy(linePos);
			}
			var second = subShot.GetComponentInChildren<BulletSecondPhase>();

			// Damage is split evenly: 100 over 4 parts gives each sub-shot 25.
			second.Init(mFire, mDamage / numParts, true);
			second.SetEffect(SpaceExtensions.GetChildrenWithName(subShot, "GameObject 1"));

			// Speed lies between 0.5 and 2.
			second.SetSpeed(0.5f + Random.Range(0, 1.5f));
			
			if(GetShowDmg() == false)
				second.HideDmgMsg();

			if(second == null)
				Debug.LogError("second phase null");
			
			
			var first = subShot.GetComponentInChildren<BulletFirstPhaseHuman1>();

			if(mSplashSecond != null)
			{
				first.SetSplash(mSplashSecond);
			}
			first.SetBulletType(mBulletTypeSecond);
			first.StartPhase(0.25f, second, 0.5f, mTarget);
			first.SetDelayToLook(0.25f / 2, true);
			first.SetEffect(SpaceExtensions.GetChildrenWithName(subShot, "GameObject"), true);
			
			// Half the sub-shots turn about y and the rest about x, by -55 to 54 degrees; with 5
			// parts, i 0 to 2 turn about y because 5 / 2 is 2.5.
			if(i < numParts / 2)
			first.gameObject.transform.Rotate(new Vector3(0, 1, 0), Random.Range(-55, 55));
			else
			first.gameObject.transform.Rotate(new Vector3(1, 0, 0), Random.Range(-55, 55));
			if(first == null)
				Debug.LogError("firstPhase phase null");
		}
	}

	public void Update()
	{
		if (numParts == 0)
			return;

		if (GetTarget() != null && mStarted)
		{
			if (mLocalTimer > 0)
			{
				mLocalTimer -= Time.deltaTime;
			}
			else
			{
				var end = Instantiate(NRes.Get.prefabsEffects.Get("Effects/Beam_pre3finish"), transform.position, transform.rotation) as GameObject;
				end.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(1);
				GameObject line = null;
				if(mLines != null && mLines.Count > 0)
					line =(GameObject)mLines[0];
				StartNextPhase(line);
				EndEffect(true);
			}
		}
	}

	 public override void FixedUpdate()
    {
		base.FixedUpdate();
	}
}
}
