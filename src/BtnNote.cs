/*
 * Fills the layered images of a note button. Init picks the enhancement texture by level, a
 * background tier for that level and, through CheckIconSkillPass, a skill icon. HandleSetTexture
 * swaps the model image separately. Textures come from Inspector-assigned lists indexed directly,
 * so each list must be long enough for the levels and skill types passed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnNote : UIBase
{
    public List<Texture2D> listEnchant;
    public List<Texture2D> listBgEnchant;
    public List<Texture2D> listIconSkills;
    public HelperTexture2D dataTexture;
    public RawImage imageModel;
    public RawImage imageEnchance;
    public RawImage imageBgEnchance;
    public RawImage imageIconSkill;

    public void Init(int _enhance, ControllerbtnCanvas.DataButton.ETypeSkill _typeSkillPass)
    {
        // The skill icon is set before the enhancement lookup, so it is updated even if
        // listEnchant has no entry at _enhance.
        CheckIconSkillPass(_typeSkillPass);
        imageEnchance.texture = listEnchant[_enhance];
        // Levels 0-2 use background 0, levels 3-4 use background 1 and level 5 uses background 2.
        // Higher levels leave the previous background in place.
        if(_enhance <= 2)
        {
            imageBgEnchance.texture = listBgEnchant[0];
        }
        else if(_enhance <= 4)
        {
            imageBgEnchance.texture = listBgEnchant[1];
        }
        else if(_enhance == 5)
        {
            imageBgEnchance.texture = listBgEnchant[2];
        }
    }

    void CheckIconSkillPass(ControllerbtnCanvas.DataButton.ETypeSkill _typeSkillPass)
    {
        // Maps each skill type to a fixed slot from 0 to 10 in listIconSkills, so the list needs
        // eleven entries. A value not listed here leaves the icon unchanged.
        switch (_typeSkillPass)
        {
            case ControllerbtnCanvas.DataButton.ETypeSkill.none:
                imageIconSkill.texture = listIconSkills[0];
                break;
            case ControllerbtnCanvas.DataButton.ETypeSkill.plus:
                imageIconSkill.texture = listIconSkills[1];
                break;
            case ControllerbtnCanvas.DataButton.ETypeSkill.multipleScore:
                imageIconSkill.texture = listIconSkills[2];
                break;
            case ControllerbtnCanvas.DataButton.ETypeSkill.plusFantastic:
                imageIconSkill.texture = listIconSkills[3];
                break;
            case ControllerbtnCanvas.DataButton.ETypeSkill.heal:
                imageIconSkill.texture = listIconSkills[4];
                break;
            case ControllerbtnCanvas.DataButton.ETypeSkill.protect:
                imageIconSkill.texture = listIconSkills[5];
                break;
            case ControllerbtnCanvas.DataButton.ETypeSkill.fantasticheal:
                imageIconSkill.texture = listIconSkills[6];
                break;
            case ControllerbtnCanvas.DataButton.ETypeSkill.saveCombo:
                imageIconSkill.texture = listIconSkills[7];
                break;
            case ControllerbtnCanvas.DataButton.ETypeSkill.dropCoin:
                imageIconSkill.texture = listIconSkills[8];
                break;
            case ControllerbtnCanvas.DataButton.ETypeSkill.festivalTapFantastic:
                imageIconSkill.texture = listIconSkills[9];
                break;
            case ControllerbtnCanvas.DataButton.ETypeSkill.fantastic:
                imageIconSkill.texture = listIconSkills[10];
                break;
        }
    }

    public void HandleSetTexture(Texture2D _texture)
    {
        imageModel.texture = _texture;
    }
}
