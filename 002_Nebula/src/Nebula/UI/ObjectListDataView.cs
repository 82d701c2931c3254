/*
 * Empty subclass: every row behaviour comes from ObjectListDataViewBase.
 */
using UnityEngine;
using Nebula.Mmo.Items;
using Nebula.UI.Base;

namespace Nebula.UI
{
	public class ObjectListDataView : ObjectListDataViewBase
	{
	}
}
