/*
 * Holds the context tip panel. A singleton, found lazily, receives tip Data through SetTip, which
 * passes the tip on to tipView only when its id differs from the current one and can force the
 * view open. While enabled, the component listens for game state changes: it shows the view on
 * entering the workshop or world states and hides it on any other state.
 */
using UnityEngine;


namespace Nebula.UI.Base
{
    public class ContextTipsBase : MonoBehaviour
    {
        #region Nested classes
        /// <summary>
        /// Tip record whose fields cannot change after construction; SetTip and NotSetted compare
        /// tips only by id.
        /// </summary>
        public class Data
        {
            public readonly string  id;
            public readonly string text;
            public readonly Sprite sprite;
            public readonly bool   forceOpenView;

            public Data(string inID, string inText, Sprite inSprite, bool inForceOpenView)
            {
                id             = inID;
                text           = inText;
                sprite         = inSprite;
                forceOpenView  = inForceOpenView;
            }

            public bool hasImage => sprite != null;
        }
        #endregion


        #region Fields
        public ContextTipView tipView;
        
        protected Data mCurrentData;
        #endregion


        #region Properties
        static ContextTipsBase sInstance = null;
        /// <summary>
        /// Found by a scene search on first access and then cached; returns null when the scene has
        /// none.
        /// </summary>
        public static ContextTipsBase Get
        {
            get
            {
                if(sInstance == null)
                    sInstance = FindObjectOfType<ContextTipsBase>();
                return sInstance;
            }
        }
        #endregion


        #region Methods
        /// <summary>
        /// True when no tip is set yet or a different id is current. For example, after SetTip with
        /// id A, NotSetted(A) is false and NotSetted(B) is true.
        /// </summary>
        public bool NotSetted(string id)
        {
            return mCurrentData == null || mCurrentData.id != id;
        }
        
        
        public virtual void SetTip(Data data)
        {
            if(data == null)
                return;

            // A tip with an id equal to the current one is ignored, even if its text or sprite
            // differ.
            if(mCurrentData == null || mCurrentData.id != data.id)
            {
                mCurrentData = data;

                // Without forceOpenView the tip is still passed to tipView, but whether the view
                // is active is left to the game-state handler.
                if(data.forceOpenView)
                    tipView.ActivateSelf();

                tipView.SetTip(data);
            }
        }
        #endregion


        #region Unity events
        public virtual void OnEnable()
        {
            Events.GameStateChanged += Events_GameStateChanged;
        }
        
        
        public virtual void OnDisable()
        {
            Events.GameStateChanged -= Events_GameStateChanged;
        }
        #endregion
        
        
        #region Handlers
        protected virtual void HideAll()
        {
            tipView.DeactivateSelf();
        }
        
        
        protected virtual void Show()
        {
            tipView.ActivateSelf();
        }
        #endregion
        
        
        #region Event handlers
        void Events_GameStateChanged(GameState previousGameState, GameState currentGameState)
        {
            if(currentGameState == GameState.NebulaGameWorkshopEntered ||
               currentGameState == GameState.NebulaGameWorldEntered)
            {
                Show();
            }
            else
            {
                HideAll();
            }
        }
        #endregion
    }
}
