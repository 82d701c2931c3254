/*
 * Base for panels made by the canvas manager: Setup receives the show argument, and OnWillDestroy
 * runs the handler given to SetWillDestroyHandler just before the panel is destroyed.
 */
using UnityEngine;

using System;

namespace Nebula.UI
{
    public abstract class BaseView : MonoBehaviour
    {
        protected Action willDestroyHandler;

        public virtual void Setup(object objData)
        {

        }

        public virtual void OnWillDestroy()
        {
            if (willDestroyHandler != null)
            {
                willDestroyHandler();
            }
        }

        public void SetWillDestroyHandler(Action willDestroy)
        {
            // Replaces any earlier handler, so only one is kept.
            willDestroyHandler = willDestroy;
        }

        public virtual void OnViewMessage(string msg)
        {
        }
    }
}
