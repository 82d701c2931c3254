/*
 * Shows one news post's date and message as a clickable entry. A click hands the post back to its
 * NewsView.
 */
using Nebula.Client.News;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI {
    public class PostView : MonoBehaviour, IDataView<PostEntry>
    {
        public Text dateText;
        public Text messageText;
        public Button button;

        public NewsView parent
        {
            get;
            private set;
        }

        public PostEntry data
        {
            get;
            private set;
        }

        public void SetPost(PostEntry post)
        {
            data = post;
            
            // The date is written as year/month/day without zero padding, so month 3 shows as "3",
            // not "03".
            dateText.text = string.Format("{0}/{1}/{2}", data.time.Year, data.time.Month, data.time.Day);
            messageText.text = data.message;

            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
                {
                    // The click does nothing until both SetPost and SetView have been called.
                    if (data != null && parent)
                    {
                        parent.OnPostClicked(data);
                    }
                });
            }

        public void SetView(NewsView parent)
        {
            this.parent = parent;
        }
    }
}
