using Nebula.Mmo.Items;
using Nebula.Mmo.Objects;
using UnityEngine;

namespace Nebula
{
    /// <summary>
    /// Holds ai state data.
    /// </summary>
    public class AIStateData : IServerPropertyParser
    {

        #region Attributes
        
        /// <summary>
        /// The item.
        /// </summary>
        Item mItem;
        /// <summary>
        /// The m current ai state.
        /// </summary>
        Common.PlayerState mCurControlState;


        /// <summary>
        /// Initializes a new instance of the <see cref="Nebula.AIStateData"/> class.
        /// </summary>
        /// <param name="item">Item.</param>
        public AIStateData(Item item)
        {
            // The control state is FLY until the server sends a Control property.
            mItem = item;
            mCurControlState = Common.PlayerState.FLY;
        }
        
        #endregion
        


        #region Private methods


        void SaveControlState()
        {
        }

        /// <summary>
        /// Sets the state.
        /// Set the state of ai
        /// </summary>
        void SetControlState(Common.PlayerState state)
        {
            mCurControlState = state;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Parses the prop.
        /// </summary>
        /// <param name='propName'>
        /// Property name.
        /// </param>
        /// <param name='value'>
        /// Value.
        /// </param>
        public void ParseProp(byte propName, object value)
		{
			// Only the Control property is handled. Other property codes are silently ignored.
			switch ((Common.PS) propName)
			{
				case Common.PS.Control:
				{
                    SaveControlState();
                    // The value must be a boxed byte. Unboxing a boxed int or any other type
                    // throws InvalidCastException.
                    SetControlState((Common.PlayerState) ((byte) value));
					
					// The state is stored even without a view. The view is switched only when one
					// is attached.
					var myObject = mItem.GetViewComponent<MyPlayerSpaceObject>();
					if (myObject != null)
					{
						myObject.GotoControlState(mCurControlState);
					}

					break;
				}
			}
		}

		/// <summary>
		/// Parses the properties.
		/// </summary>
		/// <param name='properties'>
		/// Properties.
		/// </param>
		public void ParseProps(ExitGames.Client.Photon.Hashtable properties)
		{
			foreach (System.Collections.DictionaryEntry property in properties)
			{
				// Every key must be a boxed byte, or the cast throws.
				ParseProp((byte) property.Key, property.Value);
			}
		}
     
        #endregion
    }
}
