/*
 * Shows the launcher news feed as a list of posts, newest first, plus a preview image for the
 * selected post and Play and Details buttons. News arrives through Events.NewsReceived, which
 * replaces newsSource and rebuilds the list through the base class. Clicking a post routes back
 * through PostView to OnPostClicked, which selects it and shows its image. The image comes from
 * the sprite cache or from a download that runs once per post ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nebula.Client.News;
using UnityEngine;
using UnityEngine.UI;
using Nebula.Resources;

namespace Nebula.UI
{
    public class NewsView : BaseListView<PostView, PostEntry>
    {
        /// <summary>
        /// Downloaded post images, keyed by postID.
        /// </summary>
        private readonly Dictionary<string, Sprite> mCachedSprites = new Dictionary<String, Sprite>();
        /// <summary>
        /// Post IDs whose download has been started. A failed download leaves its ID here, so that
        /// post is not requested again.
        /// </summary>
        private readonly List<string> requestedImages = new List<string>();

        public Image selectedPostImage;
        public Transform content;
        public GameObject viewPrefab;
        public Button detailsButton;
        private PostEntry mSelectedPost;
        public Button playButton;

        private News newsSource = new News();

        void Start()
        {
            playButton.onClick.RemoveAllListeners();
            playButton.onClick.AddListener(() => {
                Launcher launcher = FindObjectOfType<Launcher>();

                if (launcher)
                {
                    launcher.LoadMap();
                }
            });

            detailsButton.onClick.RemoveAllListeners();
            detailsButton.onClick.AddListener(() => {
                if (mSelectedPost != null && mSelectedPost.hasURL)
                {
                    Application.OpenURL(mSelectedPost.postURL);
                }
            });

            // The button is activated before GetComponentInChildren runs, because that lookup
            // skips inactive objects by default. It is then hidden again until a post is selected.
            detailsButton.ActivateSelf();

            playButton.GetComponentInChildren<Text>().text = DataResources.GetLauncherString("b_play");
            detailsButton.GetComponentInChildren<Text>().text = DataResources.GetLauncherString("b_details");
            detailsButton.DeactivateSelf();
        }

        void OnEnable()
        {
            Events.NewsReceived += Events_NewsReceived;
        }

        void OnDisable()
        {
            Events.NewsReceived -= Events_NewsReceived;
        }

        void Events_NewsReceived(News news)
        {
            newsSource = news;
            UpdateViews();
        }

        public void SelectPost(Nebula.Client.News.PostEntry entry)
        {
            mSelectedPost = entry;

            if (mSelectedPost != null)
            {
                detailsButton.ActivateSelf();
            }
            else
            {
                detailsButton.DeactivateSelf();
            }
        }

        public void OnPostClicked(Nebula.Client.News.PostEntry post)
        {
            SelectPost(post);
            selectedPostImage.overrideSprite = null;

            // The preview is cleared first, so a post without a cached image never shows the
            // previous post's picture.
            if (mCachedSprites.ContainsKey(post.postID))
                selectedPostImage.overrideSprite = mCachedSprites[post.postID];
            else if (post.hasImage && !requestedImages.Contains(post.postID))
            {
                requestedImages.Add(post.postID);
                StartCoroutine(CorGetPostImage(post));
            }
        }

        private IEnumerator CorGetPostImage(PostEntry post)
        {
            Texture2D tex = new Texture2D(512, 512);
            WWW www = new WWW(post.imageURL);

            // Polls the request every 0.3 s instead of every frame.
            while (!www.isDone)
            {
                yield return new WaitForSeconds(0.3f);
            }

            if (www.error != null)
                yield break;

            // LoadImageIntoTexture resizes the texture to the downloaded image, so the 512×512
            // size is only the initial allocation.
            www.LoadImageIntoTexture(tex);
            
            mCachedSprites.Add(post.postID, Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), 0.5f*Vector2.one));

            // The sprite is applied only if this post is still selected; another post may have
            // been clicked during the download.
            if (mSelectedPost != null && mSelectedPost.postID == post.postID)
            {
                selectedPostImage.overrideSprite = mCachedSprites[post.postID];
            }
        }

        protected override bool IsEqual(PostEntry first, PostEntry second)
        {
            return first.postID == second.postID;
        }

        protected override void UpdateDataList()
        {
            InitDataList();

            var entries = new List<PostEntry>();
            foreach (var entry in newsSource.entries)
            {
                entries.Add(entry.Value);
            }

            // A post with a later time is listed before an earlier one.
            entries = entries.OrderByDescending(post => post.time).ToList();
            
            dataList.AddRange(entries);
        }

        protected override void AddView(PostEntry data)
        {
            GameObject newView = Instantiate(viewPrefab);

            PostView postView = newView.GetComponent<PostView>();

            postView.SetPost(data);

            // Passing false keeps the prefab's local layout instead of its world position under
            // the content container.
            newView.transform.SetParent(content, false);

            // The parent is linked after SetPost; a click on the PostView does nothing until this
            // link exists.
            postView.SetView(this);

            mViews.Add(postView);
        }

        protected override void RemoveView(PostEntry data)
        {
        }

        protected override void UpdateView(PostEntry data)
        {
        }

        public void EnablePlayButton()
        {
            if (playButton != null)
            {
                playButton.interactable = true;
            }
        }

        public void DisablePlayButton()
        {
            if (playButton != null)
            {
                playButton.interactable = false;
            }
        }
    }
}
