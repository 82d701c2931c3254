using Common;
using UnityEngine;

namespace Nebula.Mmo.Items
{
    using Games;
	using Client;

    /// <summary>
    /// Another player's object. It tracks its target from server property updates.
    /// </summary>
    public abstract class ForeignItem : Item
    {
		protected ClientItemTargetInfo targetInfo;

        public ForeignItem(string id, byte type, NetworkGame game, string name, object[] inComponents, float size, int subZone)
            : base(id, type, game, name, inComponents, size, subZone)
        {
			// Starts from the default until the target properties arrive.
			targetInfo = ClientItemTargetInfo.Default;
        }

        public override bool IsMine
        {
            get { return false; }
        }

        /// <summary>
        /// вызывается для создания гейм объекта со стороны представления игрового объекта
        /// </summary>
        public override  void Create(GameObject obj)
        {
            base.Create(obj);

            // A destroyed ship stays hidden even if data arrives after its removal.
            if (ShipDestroyed)
            {
                View.SetActive(false); // просто скрываем объект, что бы не лодить его после возможного прихода каких то данных, после того как корабль был удален
            }
            else
            {
                View.SetActive(true);
            }
        }

        /// <summary>
        /// Each target field is set on its own as its property arrives. The casts throw if a value
        /// has another type. Other keys are ignored.
        /// </summary>
        public override void OnPropertySetted(byte key, object oldValue, object newValue)
        {
            switch ((PS)key)
            {
                case PS.ItemHasTarget:
                    targetInfo.SetHasTarget((bool)newValue);
                    break;
                case PS.ItemTargetId:
                    targetInfo.SetTargetId((string)newValue);
                    break;
                case PS.ItemTargetType:
                    targetInfo.SetTargetType((byte)newValue);
                    break;
            }
        }

        /// <summary>
        /// вызывается для удаления гэйм объекта со стороны представления
        /// </summary>
        public override void DestroyView()
        {
            base.DestroyView();
        }

		public ClientItemTargetInfo TargetInfo
		{
			get{ return targetInfo; }
		}
    }
}
