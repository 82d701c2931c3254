/*
 * Shows event messages on the main canvas one at a time, each scaling in, then fading out and
 * destroying itself. AddMsg creates a message under the canvas and leaves it active only when the
 * shared static list is empty, so later messages wait inactive. When a message is destroyed,
 * OnDestroy removes it from the list and activates the last entry.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Space;
using Nebula.UI;
using UnityEngine.UI;

public class EventMessages : MonoBehaviour {
	Text mThisMsg;
	/// <summary>
	/// Lifetime in seconds, counted only while the message is active.
	/// </summary>
	float mTimer = 5.0f;
	/// <summary>
	/// Starts wide and flat: x shrinks from 10 at 20 per second, reaching 1 after about 0.45 s, and
	/// y grows from 0 at 10 per second, reaching 1 after 0.1 s.
	/// </summary>
	Vector3 mScale = new Vector3(10, 0, 1);

	private static List<GameObject> mMsgList = new List<GameObject>();

	public static void AddMsg(string str) {
		if(MainCanvas.Get == null) {
			return;
		}
		GameObject obj = GameObject.Instantiate(NRes.Get.prefabs.Get("Prefabs/UI/EventMessage"));
		obj.transform.SetParent(MainCanvas.Get.transform, false);
		obj.GetComponentInChildren<Text>().text = str;
		if(mMsgList.Count > 0) {
			obj.SetActive(false);
		}
		mMsgList.Add(obj);
	}

	private void Start() {
		mThisMsg = GetComponentInChildren<Text>();
		mThisMsg.gameObject.transform.localScale = mScale;
	}

	private void Update() {
		if(mScale.x > 1.0f) {
			mScale.x -= Time.deltaTime * 20.0f;
			if(mScale.x <= 1.0f) {
				mScale.x = 1.0f;
			}
		}
		if(mScale.y < 1.0f) {
			mScale.y += Time.deltaTime * 10.0f;
			if(mScale.y >= 1.0f) {
				mScale.y = 1.0f;
			}
		}
		if(mThisMsg != null) {
			mThisMsg.gameObject.transform.localScale = mScale;
		}
		// Fading begins with one second left and drops alpha by 5 per second, so the text is
		// invisible about 0.2 s later.
		if(mTimer <= 1.0f) {
			if(mThisMsg.color.a > 0.0f) {
				float alpha = mThisMsg.color.a - Time.deltaTime * 5.0f;
				mThisMsg.color = new Color(1.0f, 1.0f, 1.0f, alpha);
				if(mThisMsg.color.a <= 0.0f) {
					mThisMsg.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				}
			}
		}
		if(mTimer > 0.0f) {
			mTimer -= Time.deltaTime;
			if(mTimer <= 0.0f) {
				End();
			}
		}
	}

	private void OnDestroy() {
		mMsgList.Remove(gameObject);
		if(mMsgList.Count > 0) {
			mMsgList[mMsgList.Count - 1].SetActive(true);
		}
	}

	private void End() {
		Destroy(gameObject);
	}
}
