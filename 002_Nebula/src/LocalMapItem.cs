/*
 * Map marker component for the solar map. On start it gives its renderer a material tinted with
 * the icon and color, and it prepares a hidden vertical line. Select and Unselect show or hide
 * that line and swap the tint with yellow, restoring the saved color afterwards. Draw places a
 * colored name label on screen, plus a position row while selected. TapAction on a teleport backed
 * by an item opens a jump confirmation after a short delay.
 */
using System;
using UnityEngine;
using Nebula.Mmo.Items;
using Nebula.Mmo.Ships;

using Nebula;
using Nebula.Mmo;
using Nebula.UI;
using Nebula.Mmo.Games;

public class LocalMapItem:MonoBehaviour
{
    public Texture2D icon;
    public Color color;
    public Item item;
    public SolarMapObjectType objectType;
    public SolarObjectSubType subType;
    public GameObject view;

    private bool mSelected = false;

    public LineRenderer mLineRenderer = null;

    void Start()
    {
        if (icon != null)
        {
            // A new Material built from the current one receives this marker's icon texture and
            // tint.
            GetComponent<Renderer>().material = new Material(GetComponent<Renderer>().material);
            GetComponent<Renderer>().material.mainTexture = icon;
            GetComponent<Renderer>().material.color = color;
        }
        if (mLineRenderer)
        {
            mLineRenderer.enabled = false;
            // The line needs two vertices: one 0.1 units above the marker and secondVertex, 3
            // units above it. Both positions are taken here at Start, and the line stays disabled
            // until Select.
            mLineRenderer.SetVertexCount(2);
            mLineRenderer.SetPosition(0, this.transform.position + Vector3.up * 0.1f);
            mLineRenderer.SetPosition(1, secondVertex);
        }
    }

    /// <summary>
    /// Point 3 world units above the marker, used as the line's top end and as the label anchor
    /// while selected.
    /// </summary>
    private Vector3 secondVertex
    {
        get { return this.transform.position + Vector3.up * 3; }
    }

    /// <summary>
    /// Tint in effect before selection, kept so UnsetSelectedColor can put it back; it starts as
    /// white.
    /// </summary>
    private Color mSavedIconColor = Color.white;

    private void SetSelectedColor()
    {
        mSavedIconColor = GetComponent<Renderer>().material.color;
        GetComponent<Renderer>().material.color = Color.yellow;
    }

    private void UnsetSelectedColor()
    {
        GetComponent<Renderer>().material.color = mSavedIconColor;
    }

    public void Select()
    {
        mSelected = true;
        if (mLineRenderer)
        {
            mLineRenderer.enabled = true;
        }
        SetSelectedColor();
    }

    public void Unselect()
    {
        mSelected = false;
        if (mLineRenderer)
        {
            mLineRenderer.enabled = false;
        }

        UnsetSelectedColor();
    }

    public bool selected
    {
        get { return mSelected; }
    }

    /// <summary>
    /// GUI.Label only takes effect during an OnGUI pass, so this is meant to be called from one.
    /// Zone markers get no label.
    /// </summary>
    public void Draw(Camera camera, GUIStyle style)
    {
        if (objectType == SolarMapObjectType.Zone)
            return;

        string color = guiColor;
        Rect label;
        // Selected labels sit at the top of the line; unselected ones are anchored at the marker's
        // own screen position shifted by (0, 30).
        if (selected)
        {
            label = Utils.WorldPos2ScreenRect(secondVertex, Vector2.zero, camera);
        }
        else
        {
            label = Utils.WorldPos2ScreenRect(transform.position, Vector2.zero, camera).addPos(0, 30);
        }

        GUI.Label(label, itemName.Color(color), style);
        // Each further row is shifted by (0, 30) from the previous one.
        label = label.addOffset(0, 30);
        string posLabelText = string.Empty;
        if(selected)
        {
            // The position comes from the item's View when there is an item, otherwise from the
            // view field. An item without a View gives no position row. Coordinates are cast to
            // int, so x = 12.8 shows as 12.
            if(item != null)
            {
                if (item.View)
                    posLabelText = String.Format("[{0},{1},{2} AU]", (int)item.View.transform.position.x, (int)item.View.transform.position.y, (int)item.View.transform.position.z);
            }
            else if(view)
            {
                posLabelText = String.Format("[{0},{1},{2} AU]", (int)view.transform.position.x, (int)view.transform.position.y, (int)view.transform.position.z);
            }
            if(string.IsNullOrEmpty(posLabelText) == false)
            {
                GUI.Label(label, posLabelText.Color(color), style);
                label = label.addOffset(0, 30);
            }
        }
    }

    /// <summary>
    /// Only teleport markers that have an item respond; every other type is ignored.
    /// </summary>
    public void TapAction()
    {
        switch (objectType)
        {
            case SolarMapObjectType.Teleport:
                if (item != null)
                {
                    // Invoke looks the method up by its name string, so renaming
                    // ShotJumpMessageBox without updating this string would silently stop the
                    // dialog.
                    Invoke("ShotJumpMessageBox", 0.3f);
                }

                break;
        }
    }

    void ShotJumpMessageBox()
    {
        // The message fills warp_warn with itemName. Yes requests a jump to item.Id and hides the
        // map; No does nothing.
        MessageBoxView.CreaseSimpleTwoButton(string.Empty,
                                         string.Format(this.ResourceString("warp_warn"), itemName),
                                         this.ResourceString("yes"),
                                         delegate()
            {
                NRPC.RequestTeleportJump(item.Id);
                MapController.Hide();
            }, this.ResourceString("no"), delegate()
            {
            });      
    }

    /// <summary>
    /// Rich-text color names: own ship and group green, enemy red, friend yellow, outer teleport
    /// orange, station purple, and white for everything else.
    /// </summary>
    private string guiColor
    {
        get
        {
            switch (objectType)
            {
                case SolarMapObjectType.MyShip:
                    return "green";
                case SolarMapObjectType.OtherPlayer:
                    switch (subType)
                    {
                        case SolarObjectSubType.PlayerEnemy:
                            return "red";
                        case SolarObjectSubType.PlayerFriend:
                            return "yellow";
                        case SolarObjectSubType.PlayerGroup:
                            return "green";
                        default:
                            return "white";
                    }
                case SolarMapObjectType.Teleport:
                    switch (subType)
                    {
                        case SolarObjectSubType.InnerTeleport: return "white";
                        case SolarObjectSubType.OuterTeleport: return "orange";
                        default: return "white";
                    }
                case SolarMapObjectType.Station:
                    return "purple";
                default: 
                    return "white";
            }
        }
    }

    private string mStrStationName = null;

    /// <summary>
    /// Own item gives the selected character's name, a player its login, and a teleport or station
    /// item.Name. An item-less station marker gives the localized "station" text; anything else
    /// gives "unknown".
    /// </summary>
    private string itemName
    {
        get
        {
            if (item != null)
            {
                if (item.IsMine)
                {
                    return SelectCharacterGame.Instance().PlayerCharacters.SelectedCharacter().CharacterName;
                }
                else
                {

                    // Other item types, and a player without a character, fall through to "unknown".
                    if (item.Type == (byte)Common.ItemType.player)
                    {
                        if (item.character != null)
                            return item.character.login;
                    }
                    else if (item.Type == (byte)Common.ItemType.teleport)
                        return item.Name;
                    else if (item.Type == (byte)Common.ItemType.station)
                        return item.Name;
                }
            }
            else
            {
                if(objectType == SolarMapObjectType.Station)
                {
                    if(string.IsNullOrEmpty(mStrStationName))
                    {
                        // Cached after the first lookup; an empty result is looked up again on the
                        // next read.
                        mStrStationName = this.ResourceString("station");
                    }
                    return mStrStationName;
                }
            }

            return "unknown";
        }
    }
}
