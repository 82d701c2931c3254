/*
 * Passes the member selected in the base coalition view to MyCoalitionActions so that its buttons
 * rebuild for that member.
 */
using Nebula.Client.Guilds ;
using Nebula.UI.Base ;

namespace Nebula.UI
{
	public class MyCoalitionView : MyCoalitionViewBase
	{
		public MyCoalitionActions myCoalitionActions = null ;

		protected override void OnUpdateMember()
		{
			myCoalitionActions.SetMember( selected ) ;
		}
	}
}
