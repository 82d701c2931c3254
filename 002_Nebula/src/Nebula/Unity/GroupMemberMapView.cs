/*
 * Draws the assigned group member's login in light blue at this object's screen position, offset
 * by -40 on y. Until SetGroupMember supplies a member, Draw draws nothing.
 */
using UnityEngine;
using Nebula.Client;
using Nebula.Mmo.Items;
using Nebula.UI;
using Game.Space;

namespace Nebula.Unity
{
	public class GroupMemberMapView : MonoBehaviour
	{
		GroupMember mGroupMember;

		public void SetGroupMember(GroupMember groupMember)
		{
			this.mGroupMember = groupMember;
		}

		public void Draw(Camera camera, GUIStyle labelStyle)
		{
			if (this.mGroupMember != null)
			{
				var r = Utils.WorldPos2ScreenRect(this.transform.position, Vector2.zero, camera);
				r = r.addOffset(0, -40);
				GUI.Label(r, this.mGroupMember.login.Color("lightblue"), labelStyle);
			}
		}

	}
}
