using System;

namespace Nebula.Client.News
{
    /// <summary>
    /// One launcher news post: when it was posted, its text, and optional image and page links.
    /// </summary>
    public class PostEntry
    {
        public PostEntry(string postID, DateTime time, string message, string imageURL, string postURL)
        {
            this.postID = postID;
            this.time = time;
            this.message = message ?? string.Empty;
            this.imageURL = imageURL ?? string.Empty;
            this.postURL = postURL ?? string.Empty;
        }

        public string postID { get; private set; }

        public DateTime time { get; private set; }

        public string message { get; private set; }

        public string imageURL { get; private set; }

        public string postURL { get; private set; }

        // An empty link means the post has no image or no page.
        public bool hasImage
        {
            get
            {
                return !string.IsNullOrEmpty(imageURL);
            }
        }

        public bool hasURL
        {
            get
            {
                return !string.IsNullOrEmpty(postURL);
            }
        }
    }
}
