/*
 * Declares the portrait context tips view, adding nothing to ContextTipsBase.
 */
using UnityEngine;
using UnityEngine.UI;
using Nebula.Mmo;
using Common;

namespace Nebula.UI.Portrait
{
    public class ContextTipsPortrait : Base.ContextTipsBase
    {
    }
}
