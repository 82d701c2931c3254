/*
 * Shows a scrolling list of nearby items in one object category, excluding the player's own. The
 * list is refreshed one second after enable and then on a 10-second timer, drawn as a progress
 * fill. UpdateList compares ObjectTypeList.GetItems with the rows in mViews and collects add,
 * update and remove entries in mChanges. HandleChanges then creates, refreshes or destroys prefab
 * rows from those entries. Rows are matched to items by Id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.UI.Base;
using Common;
using Nebula;


namespace Nebula.UI
{
	public class ObjectList : MonoBehaviour
	{
		public GameObject objectListDataViewPrefab;
		public GameObject content;
		public Image progress;

		public ScrollRect scroll;

		public Button backButton;

		ObjectTypeList.ObjectType mObjectType;

		/// <summary>
		/// Changing the category destroys every row, so the list is rebuilt from scratch. The
		/// scroll resets to the top only when the category changed. The back button's listener is
		/// replaced on each call, so repeated calls leave one handler.
		/// </summary>
		public void Show(ObjectTypeList.ObjectType objType)
		{
			var oldType = mObjectType;

			if(mObjectType != objType)
			{
				foreach(var o in mViews)
				{
					Destroy(o.view.gameObject);
				}
				mViews.Clear();
			}
			
			mObjectType = objType;

			UpdateList();

			if(oldType != mObjectType)
			{
				scroll.verticalNormalizedPosition = 1.0f;
			}

			if(backButton) backButton.SetSingleListener(()=>
			{
				var parentPanel = FindObjectOfType<ObjectListPanel>();
				if(parentPanel) parentPanel.ToggleType();
			});
		}

		/// <summary>
		/// Pairs an item with its row. Update is skipped once the row's view has been destroyed, so
		/// a destroyed row keeps its old item.
		/// </summary>
		public class ObjectData
		{
			public Nebula.Mmo.Items.Item item {get; set;}
			public ObjectListDataViewBase view {get; set;}

			public void Update(Nebula.Mmo.Items.Item it)
			{
				if(view)
				{
					item = it;
					view.UpdateItem(item);
				}
			}
		}
		
		List<ObjectData> mViews = new List<ObjectData>();
		List<ObjectChange<Nebula.Mmo.Items.Item>> mChanges = new List<ObjectChange<Nebula.Mmo.Items.Item>>();
		
		/// <summary>
		/// Starts at 9 so the first timer refresh comes about one second in. For example, 9 + 1.0 s
		/// gives 10 / 10 = 1.0, which triggers it.
		/// </summary>
		private float mTimer = 9;
		
		void OnEnable()
		{
			StartCoroutine(CUpdateList());
		}
		
		void OnDisable()
		{
			StopAllCoroutines();
		}
		
		IEnumerator CUpdateList()
		{
			yield return new WaitForSeconds(1f);
			UpdateList();
		}
		
		/// <summary>
		/// The fill is mTimer / 10, clamped to 0..1. For example, 5 s gives 0.5. On reaching 1 the
		/// timer resets to 0 and the list refreshes.
		/// </summary>
		void Update()
		{
			mTimer += Time.deltaTime;
			float progressValue = mTimer / 10.0f;
			progress.fillAmount = Mathf.Clamp01(progressValue);
			if(progressValue >= 1.0f)
			{
				mTimer = 0;
				UpdateList();
			}
		}
		
		/// <summary>
		/// Items that have a View become an update if a row exists, or otherwise an entry with no
		/// explicit change type. Items without a View that still have a row are removed. A second
		/// pass removes rows whose Id and Type no longer appear in the source. An item can get two
		/// removals; the second finds no row and does nothing.
		/// </summary>
		void UpdateList()
		{
			mChanges.Clear();
			
			var source = ObjectTypeList.GetItems(mObjectType);
			
			foreach(var it in source)
			{
				if(it.IsMine)
					continue;
				
				if(it.View)
				{
					if(Contains(it))
					{
						mChanges.Add(new ObjectChange<Nebula.Mmo.Items.Item>{ChangeType=ChangeType.UPDATE, TargetObject=it});
					}
					else
					{
						mChanges.Add(new ObjectChange<Nebula.Mmo.Items.Item>{TargetObject=it});
					}
				}
				else if(Contains(it))
				{
					mChanges.Add(new ObjectChange<Nebula.Mmo.Items.Item>{ChangeType=ChangeType.REMOVE, TargetObject=it});
				}
			}
			
			foreach(var d in mViews)
			{
				if(!SourceContains(source, d.item.Id, d.item.Type))
				{
					mChanges.Add(new ObjectChange<Nebula.Mmo.Items.Item>{ChangeType=ChangeType.REMOVE, TargetObject=d.item});
				}
			}
			
			HandleChanges();
		}

		/// <summary>
		/// Unlike Contains, this match needs both Id and Type to be equal.
		/// </summary>
		bool SourceContains(List<Nebula.Mmo.Items.Item> source, string id, byte type)
		{
			foreach(var it in source)
			{
				if(it.Id == id && it.Type == type)
				{
					return true;
				}
			}
			return false;
		}

		void HandleChanges()
		{
			foreach(var ch in mChanges)
			{
				switch(ch.ChangeType)
				{
				case ChangeType.ADD:
					AddItem(ch.TargetObject);
					break;
				case ChangeType.REMOVE:
					RemoveItem(ch.TargetObject);
					break;
				case ChangeType.UPDATE:
					ModifyItem(ch.TargetObject);
					break;
				default:
					break;
				}
			}
		}

		/// <summary>
		/// Parenting with worldPositionStays false keeps the prefab's layout values under content.
		/// Joining the content ToggleGroup lets only one row be selected at a time.
		/// </summary>
		void AddItem(Nebula.Mmo.Items.Item item)
		{
			var go = Instantiate(objectListDataViewPrefab);
			var viewComponent = go.GetComponent<ObjectListDataViewBase>();

			go.transform.SetParent(content.transform, false);
			go.GetComponent<Toggle>().group = content.GetComponent<ToggleGroup>();

			var d = new ObjectData
			{
				item = item,
				view = viewComponent
			};
			mViews.Add(d);

			d.Update(item);
		}

		/// <summary>
		/// Matches by Id only and removes the first row found.
		/// </summary>
		void RemoveItem(Nebula.Mmo.Items.Item item)
		{
			int findIndex = mViews.FindIndex(d=>d.item.Id == item.Id);
			if(findIndex >=0)
			{
				var v = mViews[findIndex];
				mViews.RemoveAt(findIndex);

				Destroy(v.view.gameObject);
			}
		}

		void ModifyItem(Nebula.Mmo.Items.Item item)
		{
			int findIndex = mViews.FindIndex(d=>d.item.Id == item.Id);
			if(findIndex >=0)
			{
				var v = mViews[findIndex];
				v.Update(item);
			}
		}

		bool Contains(Nebula.Mmo.Items.Item item)
		{
			foreach(var d in mViews)
			{
				if(d.item.Id == item.Id)
				{
					return true;
				}
			}
			return false;
		}
	}
}
