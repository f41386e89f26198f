/*
 * Drives a parts catalogue panel. The selected character index and part-type letter decide which
 * tabs, category panels and part images under Panel1 are shown. The matching rows of a part table
 * are copied into PB along with the player's level, ownership and equip state. UpdatePartList is
 * the full refresh path: SelectCharacter resets every toggle, resolves charCode and the numeric
 * selectParts from partType, and hands off to SelectCharacterCategory or SelectCommonCategory,
 * which may cache a CsChangePartsImage. SetPartList then rebuilds PB, SelectMyParts puts cover
 * overlays on owned parts, and the cached image component and any open detail popup redraw. The
 * fields selectChar, partType, charCode, selectParts and changepartsimg are shared state, so each
 * step depends on the earlier ones having set them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PartsBookManager : MonoBehaviour {

    /// <summary>
    /// Player data component on the GlobalData object, looked up in Awake. SelectMyParts and
    /// SetPartList read purchase lists and equipped codes through it, so if it is null their member
    /// access throws NullReferenceException.
    /// </summary>
    CsInGamePlayerData csInGamePlayerData;

    /// <summary>
    /// Character index: 0 to 3 select the Elias, Leira, Varns and Nova panels and the codes A0000
    /// to D0000, and 4 selects the Common tab. SelectMyParts may overwrite it with the position of
    /// charCode in the player's chacode array.
    /// </summary>
    public int selectChar;
    /// <summary>
    /// Numeric category derived from partType in SelectCharacter: 0 head, 1 body, 2 arms, 3 legs, 4
    /// weapon and 5 gun are handled by SelectCharacterCategory, while 6 card and 7 pet are handled
    /// by SelectCommonCategory.
    /// </summary>
    public int selectParts;
    /// <summary>
    /// Character code used to pick the part table and purchase records. SelectCharacter sets it for
    /// indices 0 to 3, and SetPartList fills it only when it is null or empty, so index 4 keeps
    /// whatever code an earlier call left.
    /// </summary>
    public string charCode;
    /// <summary>
    /// Part-type letter: A to F are per-character categories, and Y and Z are the common card and
    /// pet categories. SetPartList compares it exactly against PartItem.PartType, so it must match
    /// the table's letters.
    /// </summary>
    public string partType;
    public string partCode;
    
    /// <summary>
    /// Rows for the current character and part type. SetPartList clears and refills it, and
    /// SelectMyParts reads it to decide which cover overlays to show.
    /// </summary>
    public List<PartBookClass> PB = new List<PartBookClass>();

    public bool oneTimeCheck;



    /// <summary>
    /// Text labels filled by TextSet. The array must hold at least 27 entries (indices 0 to 26), or
    /// Awake throws IndexOutOfRangeException.
    /// </summary>
    public UILabel[] la;

    /// <summary>
    /// Image component of the category currently shown. SelectCharacter and SelectCharacterCategory
    /// first clear it to null, and only SelectCharacterCategory assigns a per-character image.
    /// SetPartList may instead assign the pet image, and it calls the text refresh on whichever
    /// component is cached after the list is rebuilt.
    /// </summary>
    public CsChangePartsImage changepartsimg;




    /// <summary>
    /// Runs before any Start, so the label texts and the player data reference are ready for later
    /// refresh calls. In the scene named Lobby(Shop), partType is forced to C, which
    /// SelectCharacter maps to selectParts 0, the head category; in other scenes partType keeps its
    /// serialized value.
    /// </summary>
    void Awake()
    {
        TextSet();

        // GameObject.Find returns null when no active GlobalData object exists, and the chained
        // GetComponent call then throws NullReferenceException.
        if (csInGamePlayerData == null)
        {
            csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        }

        // Application.loadedLevelName gives the name of the scene loaded when Awake runs, and
        // Equals compares it exactly, including case.
        if (Application.loadedLevelName.Equals("Lobby(Shop)"))
        {
            partType = "C";
        }
    }

    /// <summary>
    /// Writes fixed texts into la by index. Indices 0 to 25 receive texts in identical pairs (0 and
    /// 1 share one, 2 and 3 share the next, and so on up to 24 and 25), and index 26 gets a text of
    /// its own.
    /// </summary>
    void TextSet()
    {
        la[0].text = "埃利亚斯";
        la[1].text = "埃利亚斯";
        la[2].text = "雷拉";
        la[3].text = "雷拉";
        la[4].text = "万斯";
        la[5].text = "万斯";
        la[6].text = "诺瓦";
        la[7].text = "诺瓦";
        la[8].text = "公用";
        la[9].text = "公用";

        la[10].text = "头";
        la[11].text = "头";
        la[12].text = "身体";
        la[13].text = "身体";
        la[14].text = "臂";
        la[15].text = "臂";
        la[16].text = "腿";
        la[17].text = "腿";
        la[18].text = "主武器";
        la[19].text = "主武器";
        la[20].text = "辅助武器";
        la[21].text = "辅助武器";
        la[22].text = "机师";
        la[23].text = "机师";
        la[24].text = "宠物";
        la[25].text = "宠物";
        la[26].text = "确认";
    }


    /// <summary>
    /// Rebuilds the selection state from selectChar and partType, which callers must set
    /// beforehand. First it sets every character tab and the Common tab to not selected, and hides
    /// both category panels, every per-character part image, and the pet and card groups. The
    /// switch then turns on only what the new selection needs and passes control to one category
    /// method, which sets changepartsimg.
    /// </summary>
    public void SelectCharacter()
    {
        // Cleared so that no stale character image survives into the common categories Y and Z;
        // only SelectCharacterCategory sets it again.
        changepartsimg = null;

        // Reset pass: every toggle below is turned off, so the switch only has to turn on the
        // pieces for the new selection.
        gameObject.transform.FindChild("Panel1/Elias/NotSelected").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Elias/Selected").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Leira/NotSelected").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Leira/Selected").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Varns/NotSelected").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Varns/Selected").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Nova/NotSelected").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Nova/Selected").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Common/NotSelected").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Common/Selected").gameObject.SetActive(false);

        // Both category panels start hidden; SelectCharacterCategory or SelectCommonCategory then
        // shows the correct one.
        gameObject.transform.FindChild("Panel1/Character").gameObject.SetActive(false);

        gameObject.transform.FindChild("Panel1/Etc").gameObject.SetActive(false);

        // Hides all six part images of all four characters, so switching characters never leaves
        // the previous character's image visible.
        gameObject.transform.FindChild("Panel1/Elias/PartsHeadImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Elias/PartsBodyImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Elias/PartsArmsImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Elias/PartsLegsImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Elias/PartsWeaponImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Elias/PartsGunImage").gameObject.SetActive(false);


        gameObject.transform.FindChild("Panel1/Leira/PartsHeadImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Leira/PartsBodyImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Leira/PartsArmsImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Leira/PartsLegsImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Leira/PartsWeaponImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Leira/PartsGunImage").gameObject.SetActive(false);


        gameObject.transform.FindChild("Panel1/Varns/PartsHeadImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Varns/PartsBodyImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Varns/PartsArmsImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Varns/PartsLegsImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Varns/PartsWeaponImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Varns/PartsGunImage").gameObject.SetActive(false);


        gameObject.transform.FindChild("Panel1/Nova/PartsHeadImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Nova/PartsBodyImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Nova/PartsArmsImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Nova/PartsLegsImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Nova/PartsWeaponImage").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Nova/PartsGunImage").gameObject.SetActive(false);


        // The pet and card groups are hidden as well; the Y, Z and index 4 branches show them
        // again.
        gameObject.transform.FindChild("Panel1/Etc/PartsPet").gameObject.SetActive(false);

        gameObject.transform.FindChild("Panel1/Etc/PartsCard").gameObject.SetActive(false);


        // Each character case sets charCode, selects that character's tab, activates its root and
        // then maps partType to selectParts. For example, selectChar 2 with partType E gives
        // charCode C0000 and selectParts 2, so SelectCharacterCategory shows
        // Panel1/Varns/PartsArmsImage.
        switch (selectChar)
        {
            case 0:
                charCode = "A0000";
                gameObject.transform.FindChild("Panel1/Elias/NotSelected").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Elias/Selected").gameObject.SetActive(true);
                gameObject.transform.FindChild("Panel1/Elias").gameObject.SetActive(true);

                // A partType outside these eight letters matches no case, which leaves selectParts
                // unchanged and both category panels hidden from the reset above.
                switch (partType)
                {
                    // The letters do not map in order: A and B go to 4 and 5 (weapon and gun), and
                    // C to F go to 0 to 3 (head, body, arms, legs).
                    case "A":
                        selectParts = 4;
                        SelectCharacterCategory();
                        break;
                    case "B":
                        selectParts = 5;
                        SelectCharacterCategory();
                        break;
                    case "C":
                        selectParts = 0;
                        SelectCharacterCategory();
                        break;
                    case "D":
                        selectParts = 1;
                        SelectCharacterCategory();
                        break;
                    case "E":
                        selectParts = 2;
                        SelectCharacterCategory();
                        break;
                    case "F":
                        selectParts = 3;
                        SelectCharacterCategory();
                        break;
                    // For Y and Z, the character's tab goes back to not selected and the Common
                    // tab is selected instead, while charCode and the character root stay as set
                    // above. The card and pet groups are shown before SelectCommonCategory selects
                    // one of them.
                    case "Y":
                        gameObject.transform.FindChild("Panel1/Elias/NotSelected").gameObject.SetActive(true);
                        gameObject.transform.FindChild("Panel1/Elias/Selected").gameObject.SetActive(false);

                        gameObject.transform.FindChild("Panel1/Common/NotSelected").gameObject.SetActive(false);
                        gameObject.transform.FindChild("Panel1/Common/Selected").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Common").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Etc").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsPet").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsCard").gameObject.SetActive(true);

                        // Y becomes category 6, which SelectCommonCategory shows as the card
                        // group.
                        selectParts = 6;
                        SelectCommonCategory();
                        break;
                    case "Z":
                        gameObject.transform.FindChild("Panel1/Elias/NotSelected").gameObject.SetActive(true);
                        gameObject.transform.FindChild("Panel1/Elias/Selected").gameObject.SetActive(false);

                        gameObject.transform.FindChild("Panel1/Common/NotSelected").gameObject.SetActive(false);
                        gameObject.transform.FindChild("Panel1/Common/Selected").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Common").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Etc").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsPet").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsCard").gameObject.SetActive(true);

                        // Z becomes category 7, the pet group in SelectCommonCategory.
                        selectParts = 7;
                        SelectCommonCategory();
                        break;
                }
                break;
            // Same letter mapping as case 0, applied to the Leira panel and code B0000.
            case 1:
                charCode = "B0000";
                gameObject.transform.FindChild("Panel1/Leira/NotSelected").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Leira/Selected").gameObject.SetActive(true);
                gameObject.transform.FindChild("Panel1/Leira").gameObject.SetActive(true);

                switch (partType)
                {
                    case "A":
                        selectParts = 4;
                        SelectCharacterCategory();
                        break;
                    case "B":
                        selectParts = 5;
                        SelectCharacterCategory();
                        break;
                    case "C":
                        selectParts = 0;
                        SelectCharacterCategory();
                        break;
                    case "D":
                        selectParts = 1;
                        SelectCharacterCategory();
                        break;
                    case "E":
                        selectParts = 2;
                        SelectCharacterCategory();
                        break;
                    case "F":
                        selectParts = 3;
                        SelectCharacterCategory();
                        break;
                    case "Y":
                        gameObject.transform.FindChild("Panel1/Leira/NotSelected").gameObject.SetActive(true);
                        gameObject.transform.FindChild("Panel1/Leira/Selected").gameObject.SetActive(false);

                        gameObject.transform.FindChild("Panel1/Common/NotSelected").gameObject.SetActive(false);
                        gameObject.transform.FindChild("Panel1/Common/Selected").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Common").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Etc").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsPet").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsCard").gameObject.SetActive(true);

                        selectParts = 6;
                        SelectCommonCategory();
                        break;
                    case "Z":
                        gameObject.transform.FindChild("Panel1/Leira/NotSelected").gameObject.SetActive(true);
                        gameObject.transform.FindChild("Panel1/Leira/Selected").gameObject.SetActive(false);

                        gameObject.transform.FindChild("Panel1/Common/NotSelected").gameObject.SetActive(false);
                        gameObject.transform.FindChild("Panel1/Common/Selected").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Common").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Etc").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsPet").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsCard").gameObject.SetActive(true);

                        selectParts = 7;
                        SelectCommonCategory();
                        break;
                }
                break;
            // Same letter mapping, applied to the Varns panel and code C0000.
            case 2:
                charCode = "C0000";
                gameObject.transform.FindChild("Panel1/Varns/NotSelected").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Varns/Selected").gameObject.SetActive(true);
                gameObject.transform.FindChild("Panel1/Varns").gameObject.SetActive(true);

                switch (partType)
                {
                    case "A":
                        selectParts = 4;
                        SelectCharacterCategory();
                        break;
                    case "B":
                        selectParts = 5;
                        SelectCharacterCategory();
                        break;
                    case "C":
                        selectParts = 0;
                        SelectCharacterCategory();
                        break;
                    case "D":
                        selectParts = 1;
                        SelectCharacterCategory();
                        break;
                    case "E":
                        selectParts = 2;
                        SelectCharacterCategory();
                        break;
                    case "F":
                        selectParts = 3;
                        SelectCharacterCategory();
                        break;
                    case "Y":
                        gameObject.transform.FindChild("Panel1/Varns/NotSelected").gameObject.SetActive(true);
                        gameObject.transform.FindChild("Panel1/Varns/Selected").gameObject.SetActive(false);

                        gameObject.transform.FindChild("Panel1/Common/NotSelected").gameObject.SetActive(false);
                        gameObject.transform.FindChild("Panel1/Common/Selected").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Common").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Etc").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsPet").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsCard").gameObject.SetActive(true);

                        selectParts = 6;
                        SelectCommonCategory();
                        break;
                    case "Z":
                        gameObject.transform.FindChild("Panel1/Varns/NotSelected").gameObject.SetActive(true);
                        gameObject.transform.FindChild("Panel1/Varns/Selected").gameObject.SetActive(false);

                        gameObject.transform.FindChild("Panel1/Common/NotSelected").gameObject.SetActive(false);
                        gameObject.transform.FindChild("Panel1/Common/Selected").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Common").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Etc").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsPet").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsCard").gameObject.SetActive(true);

                        selectParts = 7;
                        SelectCommonCategory();
                        break;
                }
                break;
            // Same letter mapping, applied to the Nova panel and code D0000.
            case 3:
                charCode = "D0000";
                gameObject.transform.FindChild("Panel1/Nova/NotSelected").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Nova/Selected").gameObject.SetActive(true);
                gameObject.transform.FindChild("Panel1/Nova").gameObject.SetActive(true);
                switch (partType)
                {
                    case "A":
                        selectParts = 4;
                        SelectCharacterCategory();
                        break;
                    case "B":
                        selectParts = 5;
                        SelectCharacterCategory();
                        break;
                    case "C":
                        selectParts = 0;
                        SelectCharacterCategory();
                        break;
                    case "D":
                        selectParts = 1;
                        SelectCharacterCategory();
                        break;
                    case "E":
                        selectParts = 2;
                        SelectCharacterCategory();
                        break;
                    case "F":
                        selectParts = 3;
                        SelectCharacterCategory();
                        break;
                    case "Y":
                        gameObject.transform.FindChild("Panel1/Nova/NotSelected").gameObject.SetActive(true);
                        gameObject.transform.FindChild("Panel1/Nova/Selected").gameObject.SetActive(false);

                        gameObject.transform.FindChild("Panel1/Common/NotSelected").gameObject.SetActive(false);
                        gameObject.transform.FindChild("Panel1/Common/Selected").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Common").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Etc").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsPet").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsCard").gameObject.SetActive(true);

                        selectParts = 6;
                        SelectCommonCategory();
                        break;
                    case "Z":
                        gameObject.transform.FindChild("Panel1/Nova/NotSelected").gameObject.SetActive(true);
                        gameObject.transform.FindChild("Panel1/Nova/Selected").gameObject.SetActive(false);

                        gameObject.transform.FindChild("Panel1/Common/NotSelected").gameObject.SetActive(false);
                        gameObject.transform.FindChild("Panel1/Common/Selected").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Common").gameObject.SetActive(true);

                        gameObject.transform.FindChild("Panel1/Etc").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsPet").gameObject.SetActive(true);


                        gameObject.transform.FindChild("Panel1/Etc/PartsCard").gameObject.SetActive(true);

                        selectParts = 7;
                        SelectCommonCategory();
                        break;
                }
                break;
            // Common tab. charCode is not assigned here, so SetPartList uses the value from an
            // earlier call, or falls back to Z0000 when it is empty. The Character panel stays
            // hidden, and SelectCommonCategory runs whatever the letter is.
            case 4:
                gameObject.transform.FindChild("Panel1/Common/NotSelected").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Common/Selected").gameObject.SetActive(true);
                gameObject.transform.FindChild("Panel1/Character").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Etc").gameObject.SetActive(true);
                gameObject.transform.FindChild("Panel1/Etc/PartsPet").gameObject.SetActive(true);
                gameObject.transform.FindChild("Panel1/Etc/PartsCard").gameObject.SetActive(true);
                // Equals is called on partType, so a null partType throws here, unlike in the
                // string switches above. For letters other than Y or Z, selectParts keeps its
                // previous value, and SelectCommonCategory selects nothing unless that value
                // happens to be 6 or 7.
                if (partType.Equals("Y"))
                {
                    selectParts = 6;
                }
                else if (partType.Equals("Z"))
                {
                    selectParts = 7;
                }
                SelectCommonCategory();
                break;
        }
    }

    /// <summary>
    /// Shows the per-character category panel for selectChar and selectParts. It resets the six
    /// category tabs and hides the current character's six images, then selects one tab, shows one
    /// image and caches that image's CsChangePartsImage for SetPartList. If selectChar is outside 0
    /// to 3 or selectParts is outside 0 to 5, the tabs are reset but no image is shown and
    /// changepartsimg stays null.
    /// </summary>
    public void SelectCharacterCategory()
    {
        // Cleared first, so an unmatched selectChar or selectParts leaves null rather than the
        // component of the previous category.
        changepartsimg = null;
        // The Character and Etc panels are shown one at a time; SelectCommonCategory does the
        // reverse.
        gameObject.transform.FindChild("Panel1/Character").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Etc").gameObject.SetActive(false);

        // All characters share one set of six category tabs, so the tabs are reset here whatever
        // selectChar is.
        gameObject.transform.FindChild("Panel1/Character/PartsHead/NotSelected").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Character/PartsHead/Selected").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Character/PartsBody/NotSelected").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Character/PartsBody/Selected").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Character/PartsArms/NotSelected").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Character/PartsArms/Selected").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Character/PartsLegs/NotSelected").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Character/PartsLegs/Selected").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Character/PartsWeapon/NotSelected").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Character/PartsWeapon/Selected").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Character/PartsGun/NotSelected").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Character/PartsGun/Selected").gameObject.SetActive(false);

        // Only the selected character's images are hidden here. When SelectCharacter is the
        // caller, it has already hidden the other characters' images.
        switch (selectChar)
        {
            case 0:
                gameObject.transform.FindChild("Panel1/Elias/PartsHeadImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Elias/PartsBodyImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Elias/PartsArmsImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Elias/PartsLegsImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Elias/PartsWeaponImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Elias/PartsGunImage").gameObject.SetActive(false);
                break;
            case 1:
                gameObject.transform.FindChild("Panel1/Leira/PartsHeadImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Leira/PartsBodyImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Leira/PartsArmsImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Leira/PartsLegsImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Leira/PartsWeaponImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Leira/PartsGunImage").gameObject.SetActive(false);
                break;
            case 2:
                gameObject.transform.FindChild("Panel1/Varns/PartsHeadImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Varns/PartsBodyImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Varns/PartsArmsImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Varns/PartsLegsImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Varns/PartsWeaponImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Varns/PartsGunImage").gameObject.SetActive(false);
                break;
            case 3:
                gameObject.transform.FindChild("Panel1/Nova/PartsHeadImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Nova/PartsBodyImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Nova/PartsArmsImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Nova/PartsLegsImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Nova/PartsWeaponImage").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Nova/PartsGunImage").gameObject.SetActive(false);
                break;
        }

        // Example: selectParts 3 with selectChar 1 selects the PartsLegs tab, shows
        // Panel1/Leira/PartsLegsImage and caches its component. If that object has no
        // CsChangePartsImage, GetComponent yields null, and SetPartList then takes its pet
        // fallback.
        switch (selectParts)
        {
            case 0:
                gameObject.transform.FindChild("Panel1/Character/PartsHead/NotSelected").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Character/PartsHead/Selected").gameObject.SetActive(true);

                switch (selectChar)
                {
                    case 0:
                        gameObject.transform.FindChild("Panel1/Elias/PartsHeadImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Elias/PartsHeadImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 1:
                        gameObject.transform.FindChild("Panel1/Leira/PartsHeadImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Leira/PartsHeadImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 2:
                        gameObject.transform.FindChild("Panel1/Varns/PartsHeadImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Varns/PartsHeadImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 3:
                        gameObject.transform.FindChild("Panel1/Nova/PartsHeadImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Nova/PartsHeadImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                }
                break;
            case 1:
                gameObject.transform.FindChild("Panel1/Character/PartsBody/NotSelected").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Character/PartsBody/Selected").gameObject.SetActive(true);


                switch (selectChar)
                {
                    case 0:
                        gameObject.transform.FindChild("Panel1/Elias/PartsBodyImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Elias/PartsBodyImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 1:
                        gameObject.transform.FindChild("Panel1/Leira/PartsBodyImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Leira/PartsBodyImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 2:
                        gameObject.transform.FindChild("Panel1/Varns/PartsBodyImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Varns/PartsBodyImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 3:
                        gameObject.transform.FindChild("Panel1/Nova/PartsBodyImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Nova/PartsBodyImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                }
                break;
            case 2:
                gameObject.transform.FindChild("Panel1/Character/PartsArms/NotSelected").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Character/PartsArms/Selected").gameObject.SetActive(true);

                switch (selectChar)
                {
                    case 0:
                        gameObject.transform.FindChild("Panel1/Elias/PartsArmsImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Elias/PartsArmsImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 1:
                        gameObject.transform.FindChild("Panel1/Leira/PartsArmsImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Leira/PartsArmsImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 2:
                        gameObject.transform.FindChild("Panel1/Varns/PartsArmsImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Varns/PartsArmsImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 3:
                        gameObject.transform.FindChild("Panel1/Nova/PartsArmsImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Nova/PartsArmsImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                }
                break;
            case 3:
                gameObject.transform.FindChild("Panel1/Character/PartsLegs/NotSelected").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Character/PartsLegs/Selected").gameObject.SetActive(true);

                switch (selectChar)
                {
                    case 0:
                        gameObject.transform.FindChild("Panel1/Elias/PartsLegsImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Elias/PartsLegsImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 1:
                        gameObject.transform.FindChild("Panel1/Leira/PartsLegsImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Leira/PartsLegsImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 2:
                        gameObject.transform.FindChild("Panel1/Varns/PartsLegsImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Varns/PartsLegsImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 3:
                        gameObject.transform.FindChild("Panel1/Nova/PartsLegsImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Nova/PartsLegsImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                }
                break;
            case 4:
                gameObject.transform.FindChild("Panel1/Character/PartsWeapon/NotSelected").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Character/PartsWeapon/Selected").gameObject.SetActive(true);

                switch (selectChar)
                {
                    case 0:
                        gameObject.transform.FindChild("Panel1/Elias/PartsWeaponImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Elias/PartsWeaponImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 1:
                        gameObject.transform.FindChild("Panel1/Leira/PartsWeaponImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Leira/PartsWeaponImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 2:
                        gameObject.transform.FindChild("Panel1/Varns/PartsWeaponImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Varns/PartsWeaponImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 3:
                        gameObject.transform.FindChild("Panel1/Nova/PartsWeaponImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Nova/PartsWeaponImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                }
                break;
            case 5:
                gameObject.transform.FindChild("Panel1/Character/PartsGun/NotSelected").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Character/PartsGun/Selected").gameObject.SetActive(true);

                switch (selectChar)
                {
                    case 0:
                        gameObject.transform.FindChild("Panel1/Elias/PartsGunImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Elias/PartsGunImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 1:
                        gameObject.transform.FindChild("Panel1/Leira/PartsGunImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Leira/PartsGunImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 2:
                        gameObject.transform.FindChild("Panel1/Varns/PartsGunImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Varns/PartsGunImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                    case 3:
                        gameObject.transform.FindChild("Panel1/Nova/PartsGunImage").gameObject.SetActive(true);
                        changepartsimg = gameObject.transform.FindChild("Panel1/Nova/PartsGunImage").gameObject.GetComponent<CsChangePartsImage>();
                        break;
                }
                break;
        }


    }


    /// <summary>
    /// Shows the common panel and selects card (6) or pet (7) according to selectParts, after
    /// resetting both tabs and hiding both content objects. Any other value leaves both tabs
    /// unselected and both contents hidden. It does not touch changepartsimg, so clearing that
    /// field is up to the caller, as SelectCharacter does.
    /// </summary>
    public void SelectCommonCategory()
    {
        gameObject.transform.FindChild("Panel1/Character").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Etc").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Etc/PartsPet/NotSelected").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Etc/PartsPet/Selected").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Etc/PartsCard/NotSelected").gameObject.SetActive(true);
        gameObject.transform.FindChild("Panel1/Etc/PartsCard/Selected").gameObject.SetActive(false);

        gameObject.transform.FindChild("Panel1/Etc/PartsPet/Pet").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Etc/PartsCard/Card").gameObject.SetActive(false);

        // Case 7 shows the pet group and case 6 the card group, matching the Z and Y mapping in
        // SelectCharacter.
        switch (selectParts)
        {
            case 7:
                gameObject.transform.FindChild("Panel1/Etc/PartsPet/NotSelected").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Etc/PartsPet/Selected").gameObject.SetActive(true);
                gameObject.transform.FindChild("Panel1/Etc/PartsPet/Pet").gameObject.SetActive(true);
                break;
            case 6:
                gameObject.transform.FindChild("Panel1/Etc/PartsCard/NotSelected").gameObject.SetActive(false);
                gameObject.transform.FindChild("Panel1/Etc/PartsCard/Selected").gameObject.SetActive(true);
                gameObject.transform.FindChild("Panel1/Etc/PartsCard/Card").gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Marks owned parts in PB with cover overlays. It clears all covers, sets selectChar to the
    /// position of charCode in the player's chacode array, and stops with no covers when a
    /// per-character type belongs to an unpurchased character. Otherwise each PB entry that has a
    /// purchase record gets one overlay: in Cover1 when it is the equipped part, and in Cover when
    /// it is not.
    /// </summary>
    public void SelectMyParts()
    {
        // Clearing first means that a repeated call, or a call for another character, never leaves
        // covers from the previous list.
        UnSelectMyParts();

        // Linear search in which the first match wins; if charCode is absent, selectChar is left
        // unchanged.
        for (int i = 0; i < csInGamePlayerData.classPlayer.chacode.Length; i++)
        {
            if (csInGamePlayerData.classPlayer.chacode[i].Equals(charCode))
            {
                selectChar = i;
                break;
            }
        }

        // Find returns null when no purchased character matches charCode, so null here means the
        // character is not owned.
        PurchaseChaInfo purchaserChaInfo =  csInGamePlayerData.playerInfo.listPurchaseChaCode.Find(delegate(PurchaseChaInfo rhs)
            {
                return rhs.ChaCode.Equals(charCode);
            });

        // Common types Y and Z always continue, whether or not the character is owned. Example: an
        // unpurchased B0000 with partType C returns with no covers, while the same code with
        // partType Z continues.
        bool blockParts = purchaserChaInfo == null ? false : true;
        if (partType.Equals("Z") || partType.Equals("Y"))
        {
            blockParts = true;
        }

        if (!blockParts)
        {
            // PB is not touched on this path, so it still holds the rows SetPartList built; only
            // the covers remain cleared.
            return;
        }

        // Overwritten on every iteration by Find, which yields null for parts that have no
        // purchase record.
        PurchasePartInfo partInfo = new PurchasePartInfo();
        for (int i = 0; i < PB.Count; i++)
        {
            partInfo = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(delegate(PurchasePartInfo rhs)
                {
                    // The delegate captures the loop variable i, but Find runs synchronously, so
                    // it sees the current index.
                    return rhs.PartCode.Equals(PB[i].partcode);
                });
            if (partInfo != null)
            {
                // IsSelect is 1 only for the equipped part, as set in SetPartList, and that value
                // chooses the Cover1 group over Cover.
                if (PB[i].IsSelect > 0)
                {
                    // The overlay name is the last three characters of partcode, so a code ending
                    // in B20 activates Panel1/Cover1/B20. A code shorter than three characters
                    // makes Substring throw. A suffix with no matching child makes FindChild
                    // return null, and the chained call then throws.
                    gameObject.transform.FindChild("Panel1/Cover1/" + PB[i].partcode.Substring(PB[i].partcode.Length - 3, 3)).gameObject.SetActive(true);
                }
                else
                {
                    // Owned parts that are not equipped use the Cover group, named by the same
                    // three-character suffix.
                    gameObject.transform.FindChild("Panel1/Cover/" + PB[i].partcode.Substring(PB[i].partcode.Length - 3, 3)).gameObject.SetActive(true);
                }
            }
        }
    }


    /// <summary>
    /// Deactivates the same 23 named overlays in both the Cover and Cover1 groups: A00 to J00, Z00,
    /// and the 10 to 40 variants of A, B and C. Only these names are reset, so an overlay that
    /// SelectMyParts shows is cleared on the next call only if its suffix is one of them.
    /// </summary>
    public void UnSelectMyParts()
    {
        gameObject.transform.FindChild("Panel1/Cover/A00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/B00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/C00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/D00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/E00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/F00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/G00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/H00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/I00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/J00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/Z00").gameObject.SetActive(false);

        gameObject.transform.FindChild("Panel1/Cover/A10").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/A20").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/A30").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/A40").gameObject.SetActive(false);

        gameObject.transform.FindChild("Panel1/Cover/B10").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/B20").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/B30").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/B40").gameObject.SetActive(false);

        gameObject.transform.FindChild("Panel1/Cover/C10").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/C20").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/C30").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover/C40").gameObject.SetActive(false);

        gameObject.transform.FindChild("Panel1/Cover1/A00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/B00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/C00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/D00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/E00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/F00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/G00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/H00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/I00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/J00").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/Z00").gameObject.SetActive(false);

        gameObject.transform.FindChild("Panel1/Cover1/A10").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/A20").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/A30").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/A40").gameObject.SetActive(false);

        gameObject.transform.FindChild("Panel1/Cover1/B10").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/B20").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/B30").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/B40").gameObject.SetActive(false);

        gameObject.transform.FindChild("Panel1/Cover1/C10").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/C20").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/C30").gameObject.SetActive(false);
        gameObject.transform.FindChild("Panel1/Cover1/C40").gameObject.SetActive(false);
    }

    /// <summary>
    /// Restores partType to C, the same value Awake sets in the shop lobby scene; the next
    /// SelectCharacter maps it to selectParts 0.
    /// </summary>
    void ClosePopup()
    {
        partType = "C";
    }

    /// <summary>
    /// Rebuilds PB for the current charCode and partType, then refreshes the covers, the text and
    /// the detail popup. It reads changepartsimg as SelectCharacter left it, which is why
    /// UpdatePartList calls SelectCharacter first. If the TableData object is missing, it logs an
    /// error and still refreshes from the old PB; if a table component or the part table is
    /// missing, it returns before any refresh.
    /// </summary>
    void SetPartList()
    {
        // Fallback used only when charCode was never set or is empty. Index 4 yields Z0000, the
        // same key that common types use for the table lookup below.
        if (string.IsNullOrEmpty(charCode))
        {
            switch (selectChar)
            {
                case 0:
                    charCode = "A0000";
                    break;
                case 1:
                    charCode = "B0000";
                    break;
                case 2:
                    charCode = "C0000";
                    break;
                case 3:
                    charCode = "D0000";
                    break;
                case 4:
                    charCode = "Z0000";
                    break;
            }
        }

        // Both values are used as they are; a null partType throws at type.Equals further down.
        string character = charCode;
        string type = partType;

        // Code of the part currently equipped for this character and type. Each row's code is
        // compared against it to set IsSelect, so a null return would throw at
        // currentPartCode.Equals once a matching row is reached.
        string currentPartCode = csInGamePlayerData.SelectedPartsCode(character, type);

        // 테이블 파일 로딩
        GameObject gob = GameObject.Find("TableData");
        // GameObject.Find returns only active objects, so an inactive TableData object also leads
        // to the else branch.
        if (gob != null)
        {
            CsLoadingTablePart csLoading = gob.GetComponent<CsLoadingTablePart>();
            CsLoadingTablePartLevel csLevelLoading = gob.GetComponent<CsLoadingTablePartLevel>();
            // Both table components are required. Returning here skips SelectMyParts and the text
            // refresh, which leaves PB and the covers from the last call.
            if (csLoading == null || csLevelLoading == null)
            {
                Debug.LogError("CsLoadingTablePart is null!!!");
                return;
            }

            PartItemTable partTable = csLoading.PartTable;

            if (partTable == null)
            {
                Debug.LogError("PartTable is null!!!");
                return;
            }

            // PartsBookSolt 초기화.
            PB.Clear();

            // Common types share the Z0000 table: partType Y or Z ignores the character, and any
            // other type reads that character's own table. Example: character A0000 with type Z
            // reads dicPartItemTable["Z0000"].
            string matchChar = ((type.Equals("Z")) || (type.Equals("Y"))) ? "Z0000" : character;

            // The Dictionary indexer throws KeyNotFoundException when matchChar has no table, and
            // by then PB has already been cleared.
            PartItemList subTable = partTable.dicPartItemTable[matchChar];

            foreach (PartItem partItem in subTable.ListPartItem)
            {
                // Only rows whose PartType equals partType exactly are kept, and they are added in
                // table order.
                if (partItem.PartType.Equals(type))
                {
                    // The fixed stats are copied from the table row; the level-dependent values
                    // are filled in after the purchase lookup.
                    PartBookClass tempClass = new PartBookClass();

                    tempClass.partcode = partItem.PartCode;
                    tempClass.parttype = partItem.PartType;
                    tempClass.partname = partItem.PartName;
                    tempClass.partattack = partItem.AttackPower;
                    tempClass.partdex = partItem.Quick;
                    tempClass.parthp = partItem.HP;
                    tempClass.partcritical = partItem.Critical;
                    tempClass.partbonusgold = partItem.BonusGold;
                    tempClass.partbonusscore = partItem.BonusScore;
                    tempClass.speceialAbility1 = partItem.SpecailAbility1;
                    tempClass.speceialAbility2 = partItem.SpecailAbility2;
                    tempClass.levellimit = partItem.LevelLimit;
                    tempClass.maxlevel = partItem.MaxLevel;
                    tempClass.usecountlimit = partItem.UseCountLimit;
                    tempClass.PurchaseType = partItem.Purchasetype;
                    tempClass.MoneyPointPrice = partItem.MoneyPointPrice;
                    tempClass.GoldPrice = partItem.GoldPrice;
                    tempClass.IsSale = partItem.IsSale;

                    // Copied to a local before the delegate captures it; Find runs synchronously
                    // within this iteration.
                    PartItem data = partItem;
                    PurchasePartInfo purchaserPartInfo = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(delegate(PurchasePartInfo rhs)
                    {
                        return rhs.PartCode.Equals(data.PartCode);
                    });

                    // Unowned parts count as level 1, and stored levels below 1 are raised to 1,
                    // so the level-table lookup never uses 0 or a negative level. Example: a
                    // purchase record with PartLevel 0 gives partlevel 1.
                    tempClass.partlevel = purchaserPartInfo != null ? purchaserPartInfo.PartLevel : 1;
                    // The conditional operator binds more loosely than ||, so this is true when
                    // the table row marks the part as given (IsGive not 0) or a purchase record
                    // exists.
                    tempClass.bHave = partItem.IsGive != 0 || purchaserPartInfo != null ? true : false;
                    if (tempClass.partlevel < 1)
                    {
                        tempClass.partlevel = 1;
                    }

                    // Every row whose code equals the equipped code gets IsSelect 1, and
                    // SelectMyParts uses that to choose between Cover1 and Cover.
                    bool bSelect = currentPartCode.Equals(tempClass.partcode);
                    tempClass.IsSelect = bSelect ? 1 : 0;

                    // Level stats come from the record for the current level; a null result would
                    // make the reads below throw.
                    PartLevelInfo levelInfo = csLevelLoading.GetPartLevelInfo(tempClass.partcode, tempClass.partlevel);
                    
                    tempClass.levelattack = levelInfo.LevelAttackPower;
                    tempClass.leveldex = levelInfo.LevelQuick;
                    tempClass.levelhp = levelInfo.LevelHP;
                    tempClass.levelcritical = levelInfo.LevelCritical;
                    tempClass.levelbonusgold = levelInfo.LevelBonusGold;
                    tempClass.levelbonusscore = levelInfo.LevelBonusScore;

                    // The upgrade target is one level above the current level, while
                    // partupgradegold comes from the current level's record. Example: partlevel 3
                    // gives partupgradelevel 4 and the gold price stored with level 3.
                    tempClass.partupgradelevel = tempClass.partlevel + 1;
                    tempClass.partupgradegold = levelInfo.GoldPrice;

                    PB.Add(tempClass);
                }
            }
        }
        else
        {
            Debug.LogError("Table object null!!!");
        }

        // Covers are redrawn from the new PB, and SelectMyParts may also change selectChar here.
        SelectMyParts();
        // Prefers the per-character image that SelectCharacterCategory cached, but only when its
        // atlas1 is set. In every other case, including both common categories where
        // changepartsimg is null, it falls back to the pet object if that has a
        // CsChangePartsImage, and caches that component. The FindChild result for the pet is used
        // directly, so a missing Pet child throws.
        if ((changepartsimg != null)&&(changepartsimg.atlas1 != null))
        {
            changepartsimg.ChangePartsText();
        }
        else if (gameObject.transform.FindChild("Panel1/Etc/PartsPet/Pet").gameObject.GetComponent<CsChangePartsImage>())
        {
            changepartsimg = gameObject.transform.FindChild("Panel1/Etc/PartsPet/Pet").gameObject.GetComponent<CsChangePartsImage>();
            changepartsimg.ChangePetText();
        }


        // Looks up the detail popup by the name Unity gives an instantiated clone. When the popup
        // is open, PartsDetail is called on it so it reflects the rebuilt list; if GetComponent
        // returns null, that call throws.
        GameObject gob1 = GameObject.Find("PartsDetailPopup(Clone)");
        if (gob1 != null)
        {
            CsDetail csDetail = gob1.GetComponent<CsDetail>();

            csDetail.PartsDetail();
        }
    }

    /// <summary>
    /// Full refresh entry. SelectCharacter must run first so that charCode, selectParts and
    /// changepartsimg match selectChar and partType before SetPartList rebuilds the list and calls
    /// into changepartsimg.
    /// </summary>
    public void UpdatePartList()
    {
        SelectCharacter();

        SetPartList();
    }
}
