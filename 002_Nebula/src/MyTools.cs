/*
 * Static helpers for shifting skill material indexes, measuring a 2D angle, deciding whether a
 * pointer is over UI, showing floating damage text and spawning explosion effects, plus small
 * nested helper types. ExplosionCallByTimer waits and then calls ExplosionCall, which can show a
 * splash message through AddDamageMassage, spawns an optional splash ring and _iteration explosion
 * prefabs, and schedules each for destruction. IsPointerOnGUI raycasts the current EventSystem and
 * hands the hits to RecursionCheck. The nested types keep their own state and share none with the
 * static methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Nebula.Client;
using Nebula.Effects;
using Nebula.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Nebula.Unity;
using Game.Space;
using Common;

public class MyTools
{
	private MyTools()
	{
	}

	/// <summary>
	/// Each of the three named skills, except thisClass, whose material index is above index moves
	/// down by one; a skill at exactly index keeps it, and missing skills are skipped. Example:
	/// index 1 with LvlEffect at 2 and heal at 0 leaves LvlEffect at 1 and heal at 0.
	/// </summary>
	public static void RecalcMaterialIndexes(int index, BaseSpaceObject mSpaceObject, object thisClass)
	{
		var lvlEffectSkill = mSpaceObject.GetSkillFromList("LvlEffect");
		var healSkill = mSpaceObject.GetSkillFromList("SkillHeal");
		var inviseSkill = mSpaceObject.GetSkillFromList("SkillInvise");
		if (lvlEffectSkill != null && lvlEffectSkill != thisClass)
		{
			var lvlEffect = lvlEffectSkill as LvlEffect;
			if (lvlEffect.GetMatIndex() > index)
			{
				lvlEffect.SetMatIndex(lvlEffect.GetMatIndex() - 1);
			}
		}
		if (healSkill != null && healSkill != thisClass)
		{
			var healEffect = healSkill as HealEffect;
			if (healEffect.GetMatIndex() > index)
			{
				healEffect.SetMatIndex(healEffect.GetMatIndex() - 1);
			}
		}
		if (inviseSkill != null && inviseSkill != thisClass)
		{
			var skillInvisible = inviseSkill as SkillInvisible;
			if (skillInvisible.GetMatIndex() > index)
			{
				skillInvisible.SetMatIndex(skillInvisible.GetMatIndex() - 1);
			}
		}
	}

	public static void SyncHpStatus(BaseSpaceObject baseClass, float mDamage)
	{
	}
	
	/// <summary>
	/// Only x and y are used, so z is ignored; an end directly right of start gives 0 and one
	/// directly above gives 90.
	/// </summary>
	public static float Angle(Vector3 start, Vector3 end)
	{
		// Mathf.Rad2Deg converts radians to degrees. Negative angles are wrapped into 0..360; for
		// example, -90 becomes 270.
		float angle = Mathf.Atan2(end.y - start.y, end.x - start.x) * Mathf.Rad2Deg;
		if (0f > angle)
		{
			angle += 360f;
		}
		return angle;
	}

	private static CanvasGroup GetCanvasGroup(GameObject obj)
	{
		if (obj != null)
		{
			var component = obj.GetComponent<CanvasGroup>();
			if (component != null)
			{
				return component;
			}
		}
		return null;
	}

	/// <summary>
	/// Walks from index toward 0, skipping hits whose parent is named RaycastExeption, and returns
	/// true at the first hit with any other parent. Example: with three hits where hits[2] and
	/// hits[1] sit under RaycastExeption, the answer is true if hits[0] has another parent and
	/// false if it too is under RaycastExeption.
	/// </summary>
	private static bool RecursionCheck(List<RaycastResult> hits, int index)
	{
		var raycastResult = hits[index];
		var gameObject = raycastResult.gameObject;
		var parent = gameObject.transform.parent.gameObject;
		if (parent != null)
		{
			if (parent.name == "RaycastExeption")
			{
				index--;
				if (index >= 0 && index < hits.Count)
				{
					if (RecursionCheck(hits, index))
					{
						return true;
					}
					return false;
				}
				return false;
			}
			return true;
		}
		return true;
	}

	/// <summary>
	/// Needs EventSystem.current to be set; pos is a screen position. No hits means false,
	/// otherwise the walk starts at the last hit.
	/// </summary>
	public static bool IsPointerOnGUI(Vector2 pos)
	{
		var pointerEventData = new PointerEventData(EventSystem.current);
		pointerEventData.position = pos;
		var list = new List<RaycastResult>();
		EventSystem.current.RaycastAll(pointerEventData, list);
		if (list.Count == 0)
		{
			return false;
		}
		return RecursionCheck(list, list.Count - 1);
	}

	/// <summary>
	/// There is no yield, so the body runs as soon as it is called, which lets ExplosionCall call
	/// it directly; the returned value is null.
	/// </summary>
	public static IEnumerator AddDamageMassage(BaseSpaceObject targetComponent, float damage, bool isHitted, bool isHeal = false, bool isCrit = false)
	{
		string message;
		Color textColor;
		// Heal text is green; other text is red when ThisItem.IsMine is true and white otherwise.
		if (isHeal)
		{
			textColor = new Color(0f, 1f, 0f, 1f);
		}
		else
		{
			textColor = ((!targetComponent.ThisItem.IsMine) ? new Color(1f, 1f, 1f, 1f) : new Color(1f, 0f, 0f, 1f));
		}
		// Order matters: a hit for zero shows the resist text even when isHeal is set, heals show
		// the plain float, misses the miss text, and other hits one decimal, so 12.34 becomes
		// 12.3.
		if (damage == 0f && isHitted)
		{
			message = SkillMessage.ResistStr;
		}
		else if (isHeal)
		{
			message = damage.ToString();
		}
		else if (!isHitted)
		{
			message = SkillMessage.MissStr;
		}
		else
		{
			message = damage.ToString("0.0");
		}
		SkillMessage.AddMessage(message, targetComponent, textColor, isCrit);
		return null;
	}

	private static void PlayExplosionOnMyPlayer(FireShotEventInfo shot, Race damagerRace)
	{
	}

	public class MyEffectTime : MonoBehaviour
	{
		protected float timer;

		protected bool mAlways;

		protected float abi = 2f;

		public void End()
		{
			abi = 1f;
			mAlways = false;
		}
	}

	/// <summary>
	/// Steps a value by mVel on each Update, then bounces between mMin and mMax (reverse), jumps to
	/// the other end (repeat) or runs without bounds (linear).
	/// </summary>
	public class ValueByTwoPoint
	{
		public enum Type 
		{
			reverse, 
			linear, 
			repeat
		}

		private float mMin;

		private float mMax;

		private float mValue;

		private float mVel;

		private Type mReverse;

		public ValueByTwoPoint(float min, float max, float vel, Type reverse, float value = 0f)
		{
			mMin = min;
			mMax = max;
			mValue = value;
			mReverse = reverse;
			mVel = vel;
		}

		public float GetValue()
		{
			return mValue;
		}

		/// <summary>
		/// The next value is checked before adding, so it lands exactly on a bound. Example with
		/// min 0, max 1, vel 0.3, reverse: 0, 0.3, 0.6, 0.9, then 0.9 + 0.3 reaches 1, so the value
		/// becomes 1 and vel -0.3; with repeat the same step jumps to 0 and vel stays 0.3.
		/// </summary>
		public void Update()
		{
			if (mVel + mValue >= mMax && mVel > 0f && mReverse != Type.linear)
			{
				if (mReverse == Type.reverse)
				{
					mVel *= -1f;
					mValue = mMax;
				}
				else
				{
					mValue = mMin;
				}
			}
			else if (mValue + mVel <= mMin && mVel < 0f && mReverse != Type.linear)
			{
				if (mReverse == Type.reverse)
				{
					mVel *= -1f;
					mValue = mMin;
				}
				else
				{
					mValue = mMax;
				}
			}
			else
			{
				mValue += mVel;
			}
		}
	}

	public class SplashDamage
	{
		private bool mRingOnly;

		private float mTimes;

		private float mDamage;

		private bool mIsCrit;

		private bool mShowDamageMsg;

		/// <summary>
		/// Copies the stored message flag instead of working it out again from times.
		/// </summary>
		public SplashDamage(SplashDamage copy)
		{
			mTimes = copy.GetTimes();
			mDamage = copy.GetDamage();
			mIsCrit = copy.GetCrit();
			mShowDamageMsg = copy.GetShomMsg();
			mRingOnly = copy.GetOnlyRing();
		}

		public SplashDamage(float times, float damage, bool isCrit, bool onlyRing = true)
		{
			mTimes = times;
			mDamage = damage;
			mIsCrit = isCrit;
			mRingOnly = onlyRing;
			// True only for times above 1: 1 gives false, 1.5 gives true.
			if (times > 1f)
			{
				mShowDamageMsg = true;
			}
			else
			{
				mShowDamageMsg = false;
			}
		}

		public float GetTimes()
		{
			return mTimes;
		}

		public float GetDamage()
		{
			return mDamage;
		}

		public bool GetCrit()
		{
			return mIsCrit;
		}

		public bool GetShomMsg()
		{
			return mShowDamageMsg;
		}

		public bool GetOnlyRing()
		{
			return mRingOnly;
		}
	}

	public class ActionMethod
	{
		private ArrayList mMethodList = new ArrayList();

		public void Add(Action methName)
		{
			mMethodList.Add(methName);
		}

		public void Run()
		{
			// Count is read on each pass, so actions added during Run also run in the same call;
			// one added twice runs twice.
			for (int i = 0; i < mMethodList.Count; i++)
			{
				((Action)mMethodList[i])();
			}
		}
	}

	/// <summary>
	/// A default instance has no callback, so Run on it does nothing.
	/// </summary>
	public struct DelegateEvent<T>
	{
		private _delegateEvent<T> func;

		private T param;

		public DelegateEvent(_delegateEvent<T> _func, T _param)
		{
			func = _func;
			param = _param;
		}

		public void Run()
		{
			if (func != null)
			{
				func(param);
			}
		}
	}

	public delegate void _delegateEvent<T>(T item);

	/// <summary>
	/// Must be started as a coroutine; after timer seconds of scaled time it calls ExplosionCall,
	/// which does nothing if targ was destroyed while waiting.
	/// </summary>
	public static IEnumerator ExplosionCallByTimer(float timer, bool showMsg, FireShotEventInfo skillProperties, GameObject targ, int _iteration, BulletType type, SplashDamage isSplash, Vector3 bound, bool parentToTarg)
	{
		yield return new WaitForSeconds(timer);
		ExplosionCall(showMsg, skillProperties, targ, _iteration, type, isSplash, bound, parentToTarg);
	}

	/// <summary>
	/// A null targ does nothing; _iteration of 0 or less spawns only the ring. With isSplash set,
	/// each explosion is moved by a random offset and takes the _mini prefab where its path adds a
	/// suffix.
	/// </summary>
	public static void ExplosionCall(bool showMsg, FireShotEventInfo skillProperties, GameObject targ, int _iteration, BulletType type, SplashDamage isSplash, Vector3 bound, bool parentToTarg)
	{
		if (targ != null)
		{
			var rot = targ.transform.rotation;
			var pos = targ.transform.position + bound;
			rot.z *= -1f;
			BaseSpaceObject component = targ.GetComponent<BaseSpaceObject>();
			if (showMsg && isSplash != null && isSplash.GetShomMsg() && component != null)
			{
				AddDamageMassage(component, isSplash.GetDamage(), true, false, isSplash.GetCrit());
			}
			GameObject splashRing = null;
			if (isSplash != null)
			{
				// onlyRing true picks the small ring; the ring sits at the unshifted position and
				// is destroyed after 2 seconds.
				string path = "Effects/BulletExplosionSplashSmall";
				if (!isSplash.GetOnlyRing())
				{
					path = "Effects/BulletExplosionSplash";
				}
				splashRing = UnityEngine.Object.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get(path), pos, rot) as GameObject;
				splashRing.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2f);
			}
			for (int i = 0; i < _iteration; i++)
			{
				string suffix = string.Empty;
				pos = targ.transform.position + bound;
				if (isSplash != null)
				{
					float radius = 3f;
					// With int arguments Random.Range returns ints, here -90 to 89 and -180 to
					// 179. The offset always has length 3, since cos²e(cos²a + sin²a) + sin²e = 1.
					float elevation = UnityEngine.Random.Range(-90, 90);
					float azimuth = UnityEngine.Random.Range(-180, 180);
					float offsetX = radius * Mathf.Cos(elevation) * Mathf.Cos(azimuth);
					float offsetY = radius * Mathf.Cos(elevation) * Mathf.Sin(azimuth);
					float offsetZ = radius * Mathf.Sin(elevation);
					pos += new Vector3(offsetX, offsetY, offsetZ);
					suffix = "_mini";
				}
				GameObject explosion;
				if (type == BulletType.explosion_mini)
				{
					explosion = UnityEngine.Object.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/BulletExplosion3"), pos, rot) as GameObject;
					PlayExplosionOnMyPlayer(skillProperties, Race.Terran);
				}
				else if (type == BulletType.explosion)
				{
					explosion = UnityEngine.Object.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/BulletExplosion" + suffix), pos, rot) as GameObject;
					PlayExplosionOnMyPlayer(skillProperties, Race.Terran);
				}
				else if (type == BulletType.explosion_big)
				{
					explosion = UnityEngine.Object.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/BulletExplosion2"), pos, rot) as GameObject;
					PlayExplosionOnMyPlayer(skillProperties, Race.Terran);
				}
				else if (type == BulletType.magnito)
				{
					explosion = UnityEngine.Object.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/BulletExplosionElectro" + suffix), pos, rot) as GameObject;
					PlayExplosionOnMyPlayer(skillProperties, Race.Mecha);
				}
				else if (type == BulletType.gravi)
				{
					explosion = UnityEngine.Object.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/BulletExplosionGravi" + suffix), pos, rot) as GameObject;
					PlayExplosionOnMyPlayer(skillProperties, Race.Mecha);
				}
				else if (type == BulletType.gravi_big)
				{
					explosion = UnityEngine.Object.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/BulletExplosionGravi2"), pos, rot) as GameObject;
					PlayExplosionOnMyPlayer(skillProperties, Race.Mecha);
				}
				else if (type == BulletType.poison)
				{
					explosion = UnityEngine.Object.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/bulletExplosionPoison" + suffix), pos, rot) as GameObject;
					PlayExplosionOnMyPlayer(skillProperties, Race.Insectoid);
				}
				else if (type == BulletType.poison2)
				{
					explosion = UnityEngine.Object.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/bulletExplosionPoison2" + suffix), pos, rot) as GameObject;
					PlayExplosionOnMyPlayer(skillProperties, Race.Insectoid);
				}
				else
				{
					explosion = UnityEngine.Object.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/BulletExplosion" + suffix), pos, rot) as GameObject;
					PlayExplosionOnMyPlayer(skillProperties, Race.Terran);
				}
				// The ring moves onto each explosion's spot in turn, so after the loop it sits at
				// the last one.
				if (parentToTarg)
				{
					explosion.transform.parent = targ.transform;
					explosion.transform.position = pos;
					if (splashRing != null)
					{
						splashRing.transform.parent = targ.transform;
						splashRing.transform.position = pos;
					}
				}
				explosion.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(3.5f);
			}
		}
	}

	/// <summary>
	/// Size is set last because zeroing both offsets collapses sizeDelta to the anchors' span;
	/// scale goes back to 1.
	/// </summary>
	public static void SetRectTransform(RectTransform trans, Vector2 anchMin, Vector2 anchMax, Vector2 pivot, Vector3 pos, Vector2 size)
	{
		trans.anchorMin = anchMin;
		trans.anchorMax = anchMax;
		trans.pivot = pivot;
		trans.anchoredPosition3D = pos;
		trans.anchoredPosition = new Vector2(pos.x, pos.y);
		trans.offsetMin = new Vector2(0f, 0f);
		trans.offsetMax = new Vector2(0f, 0f);
		trans.sizeDelta = size;
		trans.localScale = new Vector3(1f, 1f, 1f);
	}
}
