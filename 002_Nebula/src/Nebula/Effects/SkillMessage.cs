using System.Collections.Generic;
using UnityEngine;

namespace Nebula.Effects
{
    /// <summary>
    /// The floating combat texts over space objects (damage, heal, miss, resist): the texts shown
    /// lately, newest last, at most MaxMessages of them.
    /// </summary>
    public static class SkillMessage
    {
        /// <summary>One floating text.</summary>
        public class Message
        {
            public string text;
            public BaseSpaceObject target;
            public Color color;
            public bool isCritical;
            public float time;
        }

        public const int MaxMessages = 32;

        private static readonly List<Message> sMessages = new List<Message>();

        public static IList<Message> messages
        {
            get { return sMessages; }
        }

        public static string MissStr
        {
            get { return NRes.Get != null ? NRes.Get.strings.Get("miss") : "miss"; }
        }

        public static string ResistStr
        {
            get { return NRes.Get != null ? NRes.Get.strings.Get("resist") : "resist"; }
        }

        public static void AddMessage(string text, BaseSpaceObject target, Color color, bool isCritical)
        {
            sMessages.Add(new Message { text = text, target = target, color = color, isCritical = isCritical, time = Time.time });
            if (sMessages.Count > MaxMessages)
            {
                sMessages.RemoveAt(0);
            }
        }
    }
}
