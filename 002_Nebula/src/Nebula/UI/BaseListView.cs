/*
 * Brings a list of views in line with a data list by diffing them. UpdateViews has the subclass
 * refill dataList, then records an update for each item that already has a view, an add for each
 * item without one, and a removal for each view whose item is gone. Items are matched with the
 * subclass's IsEqual, and the changes are then applied through AddView, RemoveView and UpdateView.
 * The base class never edits mViews, so only those callbacks change it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Nebula.UI
{
    public abstract class BaseListView<U, T> : MonoBehaviour where U : IDataView<T>
    {
        private readonly List<ObjectChange<T>> mChanges = new List<ObjectChange<T>>();
        protected readonly List<U> mViews = new List<U>();

        protected List<T> dataList { get; private set; }

        protected abstract bool IsEqual(T first, T second);
        protected abstract void UpdateDataList();

        protected abstract void AddView(T data);
        protected abstract void RemoveView(T data);
        protected abstract void UpdateView(T data);

        /// <summary>
        /// Creates dataList on the first call and empties it on later calls, so it can be refilled
        /// from scratch.
        /// </summary>
        protected void InitDataList()
        {
            if (dataList == null)
            {
                dataList = new List<T>();
            }
            else
            {
                dataList.Clear();
            }
        }

        protected virtual void UpdateViews()
        {
            UpdateDataList();

            // Changes from the previous pass are discarded, so each call applies only the current
            // diff.
            ResetChanges();

            foreach (var d in dataList)
            {
                if (HasView(d))
                {
                    mChanges.Add(new ObjectChange<T>{ ChangeType = ChangeType.UPDATE, TargetObject = d });
                }
                else
                {
                    // No ChangeType is set here, so this entry takes the enum's default value.
                    mChanges.Add(new ObjectChange<T>{ TargetObject = d });
                }
            }

            // For data [A, B] and views [A, C], the recorded changes are update A, add B and
            // remove C.
            foreach (var v in mViews)
            {
                if (!HasData(v.data))
                {
                    mChanges.Add(new ObjectChange<T>{ ChangeType = ChangeType.REMOVE, TargetObject = v.data });
                }
            }

            HandleChanges();
        }

        private void HandleChanges()
        {
            // Changes are applied only after collection ends, so callbacks that edit mViews do not
            // disturb the loop over mViews above.
            foreach (var change in mChanges)
            {
                switch (change.ChangeType)
                {
                    case ChangeType.ADD:
                        AddView(change.TargetObject);
                        break;
                    case ChangeType.REMOVE:
                        RemoveView(change.TargetObject);
                        break;
                    case ChangeType.UPDATE:
                        UpdateView(change.TargetObject);
                        break;
                }
            }
        }

        private void ResetChanges()
        {
            mChanges.Clear();
        }

        private bool HasView(T data)
        {
            // This is a linear search per item, so one diff costs about data count times view
            // count IsEqual calls.
            return mViews.FindIndex(v => IsEqual(v.data, data)) >= 0;
        }

        private bool HasData(T data)
        {
            return dataList.FindIndex(d => IsEqual(d, data)) >= 0;
        }
    }
}
