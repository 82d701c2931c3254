/*
 * Empty subclass: every behaviour comes from ObjectTypeViewBase.
 */
using UnityEngine;
using Nebula.UI.Base;

namespace Nebula.UI
{
	public class ObjectTypeView : ObjectTypeViewBase
	{
	}
}
