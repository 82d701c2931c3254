/*
 * Draws a screen-space icon over one space object and keeps it there each frame by projecting the
 * object's world position through the cached main camera. Setup binds the object, and Update does
 * nothing until Start has run and Setup has supplied a transform. The icon's color comes from the
 * item's agro state or, for players in the local player's group, a fixed green. While the avatar
 * targets this item, a marker on the 3D canvas and a distance label above the icon exist, and they
 * are removed together otherwise. Clicking the icon targets the item, or, if it is already the
 * target, turns the ship and camera toward it.
 */
using System;
using System.Collections;
using Game.Space;
using Nebula;
using Nebula.Mmo;
using Nebula.Mmo.Items;
using Nebula.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{

    public class ScreenObjectView : MonoBehaviour
    {
        /// <summary>
        /// Filled by Setup; a null transform makes AllOk false, so Update skips all work until
        /// Setup has run.
        /// </summary>
        private Transform mThisItemTransform;
        private BaseSpaceObject mThisBaseSpaceObject;
        private Item mThisItem;
        RectTransform selfRectTransform;
        RectTransform mainCanvasRectTransform;
        Canvas canvas;
        /// <summary>
        /// Set as Start's last step and checked by AllOk, so Update never runs before the canvas,
        /// camera and parent are set.
        /// </summary>
        bool startCalled=false;
        Camera cam;
        /// <summary>
        /// The marker lives on the 3D canvas rather than under this icon, so it must be destroyed
        /// explicitly; it and targetSelectionViewLabel are always created and destroyed together.
        /// </summary>
        GameObject targetSelectionView;
        Text targetSelectionViewLabel;
        Image mImage;
        GameObject mPlayerAgroInstance;
        CanvasGroup mCanvasGroup;
        /// <summary>
        /// The agro recolor first runs about one second after Update starts and then about once per
        /// second.
        /// </summary>
        float mAgroTimer = 1;
        /// <summary>
        /// Starts at zero, so the first Update already runs the group check.
        /// </summary>
        float mUpdateGroupMemberColorTimer = 0;
        /// <summary>
        /// True while the icon shows group green; it stops the per-second agro recolor from
        /// overwriting that color.
        /// </summary>
        bool groupColorSetted = false;
        /// <summary>
        /// Counts down only while a marker exists and is not reset when the marker goes, so the
        /// first periodic distance refresh comes after three seconds of marker time and later ones
        /// come every second.
        /// </summary>
        float mDistTimer = 3f;

        void Start()
        {
            selfRectTransform = GetComponent<RectTransform>();
            mainCanvasRectTransform = Singleton<MainCanvas>.Get.ObjectScreenPanel();
            // Passing false keeps the prefab's local layout inside the object panel instead of its
            // world position.
            transform.SetParent(mainCanvasRectTransform, false);
            canvas = Singleton<MainCanvas>.Get.GetComponent<Canvas>();
            // The camera is cached once, so a later change of Camera.main is not picked up.
            cam = Camera.main;
            CacheButtonAndImage();
            startCalled = true;
        }

        public void Setup(BaseSpaceObject thisSpaceObject)
        {
            name = thisSpaceObject.GetItemTypeName();
            mThisItemTransform = thisSpaceObject.transform;
            mThisBaseSpaceObject = thisSpaceObject;
            mThisItem = thisSpaceObject.ThisItem;
            mImage = GetComponentInChildren<Image>();
            // The coroutine first shows a transparent sprite and then waits until the item's icon
            // can be resolved.
            StartCoroutine(CorResolveSprite());
            mImage.color = ItemUtils.AgroColor(mThisItem);
            // Setup may run before Start, so the canvas group is fetched here too; only references
            // that are still missing get looked up.
            CacheButtonAndImage();
        }

        /// <summary>
        /// Shows a transparent sprite and then swaps in the resolved icon. It ends at once without
        /// an image and ends after the transparent step when no item is bound.
        /// </summary>
        IEnumerator CorResolveSprite()
        {
            if ( !mImage)
            {
                yield break;
            }
            if(mImage && Singleton<NRes>.Get)
            {
                mImage.overrideSprite = Singleton<NRes>.Get.sprites.TransparentSprite();
            }
            if (mThisItem == null)
            {
                yield break;
            }

            // Polls every two seconds with no limit, so the coroutine ends only once the item is
            // resolvable or the object is disabled.
            while(!Singleton<NRes>.Get.sprites.uiIconResolver.Resolvable(mThisItem))
            {
                yield return new WaitForSeconds(2);
            }
            // Checked again because the image or the resource singleton may be gone after the
            // waits.
            if (mImage && Singleton<NRes>.Get)
            {
                mImage.overrideSprite = Singleton<NRes>.Get.sprites.uiIconResolver.Resolve(mThisItem);
            }
        }

        private void SetupIconColor()
        {
            if (mThisItem.isMiningStation)
            {
                if (mThisItem.Race == Nebula.Mmo.Games.NetworkGame.playerRace)
                {
                    mImage.color = Color.green;
                }
                else
                {
                    mImage.color = Color.red;
                }
            }
        }

        /// <summary>
        /// The 5.5 second timer is reset before the player check, so non-player icons also do this
        /// work only once per period.
        /// </summary>
        private void UpdateGroupMemberColor()
        {
            mUpdateGroupMemberColorTimer -= Time.deltaTime;
            if (mUpdateGroupMemberColorTimer <= 0)
            {
                // group check
                mUpdateGroupMemberColorTimer = 5.5f;
                // Non-player items keep whatever color they have; only players can turn group
                // green.
                if (ThisItemNotPlayer()) return;
                if (GameData.instance.mePlayerInNotGroup)
                {
                    ResetGroupColor();
                }
                else
                {
                    if (GameData.instance.group.GameRefIsMember(mThisItem.Id))
                    {
                        SetGroupColor();
                        return;
                    }
                    ResetGroupColor();
                }
            }
        }
        private bool ThisItemNotPlayer()
        {
            // A missing item counts as a non-player, so the group logic leaves it alone.
            if (mThisItem == null) return true;
            if ((Common.ItemType)mThisItem.Type != Common.ItemType.Player) return true;
            return false;
        }

        /// <summary>
        /// Only acts after SetGroupColor, so agro colors are not overwritten with white on each
        /// check. White carries full alpha, and the next Update's Hide restores transparency for
        /// hidden icons.
        /// </summary>
        private void ResetGroupColor()
        {
            if (groupColorSetted)
            {
                groupColorSetted = false;
                mImage.color = Color.white;
            }
        }

        private void SetGroupColor()
        {
            if (!groupColorSetted)
            {
                groupColorSetted = true;
                mImage.color = Color.green;
            }
        }

        void OnEnable()
        {
            StopCoroutine("CorResolveSprite");
            // Disabling the object stops its coroutines, so sprite resolution restarts here. On
            // the first enable before Setup, mImage is still null and the coroutine ends at once.
            StartCoroutine(CorResolveSprite());
        }
        void OnDisable()
        {
            // The marker is parented to the 3D canvas, so it would outlive this icon without this
            // call.
            DestroySelectionView();
        }

        void OnDestroy()
        {
            DestroySelectionView();
        }
        /// <summary>
        /// Looks up only the references that are still null, so the calls from Start and Setup
        /// don't repeat work.
        /// </summary>
        private void CacheButtonAndImage()
        {
            if (mCanvasGroup == null)
            {
                mCanvasGroup = GetComponent<CanvasGroup>();
            }
            if (mImage == null)
            {
                mImage = GetComponentInChildren<Image>();
            }
        }

        private bool AllOk()
        {
            return startCalled && mThisItemTransform != null;
        }
        /// <summary>
        /// Reports the interactable flag that Hide and Show toggle, not the image alpha. It needs
        /// mCanvasGroup, which Start or Setup fetches.
        /// </summary>
        public bool visible
        {
            get
            {
                return mCanvasGroup.interactable;
            }
        }

        /// <summary>
        /// Called every frame, so the checks avoid repeated writes. The player's target is cleared
        /// only on the change from shown to hidden, and only if it is this item.
        /// </summary>
        public void Hide()
        {
            if (mImage.color.a != 0)
            {
                mImage.color = new Color(mImage.color.r, mImage.color.g, mImage.color.b, 0);
            }
            if (mCanvasGroup.interactable == true)
            {
                mCanvasGroup.interactable = false;
                if (global::G.PlayerItem.Target.HasTarget)
                {
                    if (global::G.PlayerItem.Target.TargetId == mThisItem.Id)
                    {
                        global::G.PlayerItem.ResetTarget();
                    }
                }
            }
        }
        /// <summary>
        /// Unlike Hide, it restores no target; it only makes the icon opaque and clickable again.
        /// </summary>
        public void Show()
        {
            if (mImage.color.a != 1)
            {
                mImage.color = new Color(mImage.color.r, mImage.color.g, mImage.color.b, 1);
            }
            if (mCanvasGroup.interactable == false)
            {
                mCanvasGroup.interactable = true;
            }
        }

        /// <summary>
        /// Adds at most one PlayerAgro overlay under this icon; later calls do nothing while it
        /// exists.
        /// </summary>
        public void SetAgroPlayerIcon()
        {
            if (!mPlayerAgroInstance)
            {
                mPlayerAgroInstance = Instantiate(Singleton<MainCanvas>.Get.GetMiscPrefab("PlayerAgro")) as GameObject;
                mPlayerAgroInstance.transform.SetParent(selfRectTransform, false);
            }
        }

        void Update()
        {
            if (!AllOk()) return;
            // An invisible item removes its whole icon, and OnDestroy then removes any marker and
            // label.
            if (mThisBaseSpaceObject.ThisItem.invisible)
            {
                Destroy(gameObject);
                return;
            }
            // management of visibility over global::G.PlayerItem
            if (!mThisBaseSpaceObject.ThisItem.CheckIconVisibility())
            {
                Hide();
            }
            else
            {
                Show();
            }
            // An angle under 90 degrees between the camera's forward and the direction to the
            // object means the object is in front of the camera.
            float angle = Vector3.Angle(cam.transform.forward, mThisItemTransform.position - cam.transform.position);
            if (angle < 90f)
            {
                // Screen pixels are divided by the canvas scale factor to get canvas units; for
                // example, pixel (800, 600) at scale factor 2 becomes (400, 300).
                selfRectTransform.anchoredPosition = cam.WorldToScreenPoint(mThisItemTransform.position) * (1 / canvas.scaleFactor);
            }
            else
            {
                // Objects behind the camera are parked off screen, because their projection would
                // not match where they are.
                selfRectTransform.anchoredPosition = new Vector2(-1000f, -1000f);
            }
            if (targetSelectionView != null)
            {
                // The marker sits on the 3D canvas, so the icon position is converted with
                // RecalcToHalfScreenSize instead of being copied.
                targetSelectionView.transform.localPosition = MainCanvas3d.RecalcToHalfScreenSize(selfRectTransform.anchoredPosition);
            }
            // HandleTarget may create or destroy the marker after the move above. A new marker is
            // therefore first moved to the icon in the next frame.
            HandleTarget();
            if (targetSelectionView != null)
            {
                mDistTimer -= Time.deltaTime;
                if (mDistTimer < 0)
                {
                    mDistTimer = 1;
                    SetInteractDistance();
                }
            }
            // Recoloring keeps the current alpha so that the Hide/Show state survives. It is
            // skipped while the group green is shown.
            if (!groupColorSetted)
            {
                mAgroTimer -= Time.deltaTime;
                if (mAgroTimer < 0)
                {
                    mAgroTimer = 1;
                    if (mImage != null)
                    {
                        Color agroColor = ItemUtils.AgroColor(mThisItem);
                        agroColor.a = mImage.color.a;
                        mImage.color = agroColor;
                    }
                }
            }

            UpdateGroupMemberColor();
        }

        // targeting
        private void HandleTarget()
        {
            // Avatar null returns without change, so an existing marker stays until a later frame
            // has an avatar.
            MyItem avatar = Nebula.Mmo.Games.NetworkGame.Instance().Avatar;
            if (avatar == null) return;
            if (avatar.Target.HasTarget)
            {
                if (avatar.Target.TargetId == mThisItem.Id)
                {
                    CreateSelectionView();
                }
                else
                {
                    DestroySelectionView();
                }
            }
            else
            {
                DestroySelectionView();
            }
        }

        /// <summary>
        /// Waits one duration of the marker's particle system and then replaces the marker with a
        /// TargetView2 instance at the same local position. The coroutine runs on the marker's
        /// Dummy component, so destroying the marker before the wait ends stops it.
        /// </summary>
        IEnumerator Pause()
        {
            yield return new WaitForSeconds(targetSelectionView.GetComponent<ParticleSystem>().duration);
            if (targetSelectionView != null)
            {
                GameObject objectTargetSelectionView = Instantiate(Singleton<MainCanvas>.Get.GetMiscPrefab("TargetView2")) as GameObject;
                objectTargetSelectionView.transform.SetParent(MainCanvas3d.Get().transform, true);
                objectTargetSelectionView.transform.localPosition = targetSelectionView.transform.localPosition;
                Destroy(targetSelectionView);
                targetSelectionView = objectTargetSelectionView;
            }
        }

        /// <summary>
        /// The caller must ensure targetSelectionViewLabel exists: Update calls this only while a
        /// marker exists, and CreateSelectionView sets the label first.
        /// </summary>
        private void SetInteractDistance()
        {
            if (mThisItem == null)
            {
                return;
            }
            if(mThisItem.invisible)
            {
                return;
            }
            MyItem myItem = G.PlayerItem;
            if (myItem != null && mThisItem != null)
            {
                float dist = Nebula.Mmo.Games.NetworkGame.Instance().distanceResolver.ResolveRemainDistance(myItem, mThisBaseSpaceObject.ThisItem);
                // Formats the distance with one decimal; for example, 12.345 shows as "12.3".
                targetSelectionViewLabel.text = dist.ToString("0.0");
                // A negative remaining distance hides the label, and the next non-negative one
                // shows it again.
                if (dist < 0)
                {
                    targetSelectionViewLabel.gameObject.SetActive(false);
                }
                else if (!targetSelectionViewLabel.gameObject.activeSelf)
                {
                    targetSelectionViewLabel.gameObject.SetActive(true);
                }
            }
            else
            {
                targetSelectionViewLabel.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Builds the marker on the 3D canvas and starts its swap coroutine on the marker's Dummy
        /// component. It also adds the label 50 units above this icon and fills in the distance at
        /// once.
        /// </summary>
        private void CreateSelectionView()
        {
            if (targetSelectionView == null)
            {
                // local canvas only
                var canvas = MainCanvas3d.Get();
                targetSelectionView = Instantiate(Singleton<MainCanvas>.Get.GetMiscPrefab("TargetView")) as GameObject;
                targetSelectionView.transform.SetParent(MainCanvas3d.Get().transform, true);
                targetSelectionView.GetComponent<Dummy>().StartCoroutine(Pause());
                GameObject objectTargetSelectionViewLabel = Instantiate(Singleton<MainCanvas>.Get.GetMiscPrefab("TargetViewLabel")) as GameObject;
                // SetParent without a flag keeps world position, so the local position and scale
                // are then set explicitly.
                objectTargetSelectionViewLabel.transform.SetParent(transform);
                objectTargetSelectionViewLabel.transform.localPosition = new Vector3(0, 50, 0);
                objectTargetSelectionViewLabel.transform.localScale = Vector3.one;
                targetSelectionViewLabel = objectTargetSelectionViewLabel.GetComponent<Text>();
                SetInteractDistance();
            }
        }

        /// <summary>
        /// The null guard makes repeated calls from HandleTarget, OnDisable and OnDestroy harmless.
        /// The label is destroyed along with the marker.
        /// </summary>
        private void DestroySelectionView()
        {
            if (targetSelectionView != null)
            {
                Destroy(targetSelectionView);
                targetSelectionView = null;
                Destroy(targetSelectionViewLabel.gameObject);
                targetSelectionViewLabel = null;
            }
        }

        public void OnSelectionButtonClick()
        {
            if (G.PlayerItem == null)
            {
                return;
            }
            MyItem customTarget = G.PlayerItem;
            // The first click on a non-targeted item only requests it as the target.
            if (!customTarget.Target.HasTarget || customTarget.Target.TargetId != mThisItem.Id)
            {
                G.PlayerItem.RequestTarget(mThisItem.Id, mThisItem.Type, true);
            }
            else if (customTarget.Target.HasTarget && customTarget.Target.TargetId == mThisItem.Id)
            {
                // A click on the current target asks for the same target again and steers toward
                // the icon.
                G.PlayerItem.RequestTarget(customTarget.Target.TargetId, customTarget.Target.Type, true);
                // The icon image's position is used as a screen point to build the steering ray.
                Ray ray = Camera.main.ScreenPointToRay(mImage.transform.position);
                G.PlayerComponent.SetDirection(ray.direction);
                // The Normal and Touch strategy types are both handled through
                // NormalCameraStrategy.
                if (Singleton<MouseOrbitRotateZoom>.Get.getCurrentStrategy().GetCameraStrategyType() == CameraStrategyType.Normal ||
                    Singleton<MouseOrbitRotateZoom>.Get.getCurrentStrategy().GetCameraStrategyType() == CameraStrategyType.Touch)
                {
                    ((NormalCameraStrategy)Singleton<MouseOrbitRotateZoom>.Get.getCurrentStrategy()).RotateToTarget(ray.direction, false);
                }
                if (Singleton<MainCanvas>.Get != null)
                {
                    MoveStopButton moveStopButton = Singleton<MainCanvas>.Get.GetComponentInChildren<MoveStopButton>();
                    // The move/stop button is pressed only while the ship is not moving, so a
                    // click never stops a ship that is already moving.
                    if (moveStopButton != null && !G.PlayerItem.isShipMoved)
                    {
                        moveStopButton.OnMoveStopButton();
                    }
                }
            }
        }
    }
}
