/*
 * A Unity asset of colours set in the editor maps a gene id or reward kind to a CardState and
 * paints card sprites and labels with that state's palette. Both painting methods first call
 * setColors, which copies the chosen palette into four private working colours. They then apply
 * those colours to whichever renderers or labels are passed. The working colours persist between
 * calls on the same asset, so a state that does not set one of them reuses the value left by the
 * previous call.
 */
using UnityEngine;

/// <summary>
/// Adds a GeneralData entry to the Create menu under Velvevia, so the colours live in a saved asset
/// that objects reference.
/// </summary>
[CreateAssetMenu(fileName = "GeneralData", menuName = "Velvevia/GeneralData", order = 1)]
public class GeneralData : ScriptableObject
{
    [Header("Card Colors")]
    [Space]
    public Color cardBgToy;
    public Color cardBgTerrier;
    public Color cardBgHound;
    public Color cardBgHerding;
    public Color cardBgWorking;

    public Color cardInnerBgToy;
    public Color cardInnerBgTerrier;
    public Color cardInnerBgHound;
    public Color cardInnerBgHerding;
    public Color cardInnerBgWorking;

    /// <summary>
    /// Resource cards pair a background with a colour for their value text and have no
    /// inner-background colour of their own.
    /// </summary>
    public Color cardBgCoin;
    public Color coinValue;

    public Color cardBgFood;
    public Color foodValue;

    public Color cardBgToken;
    public Color tokenValue;

    public Color cardBgDiamond;
    public Color diamondValue;

    public Color cardBgDecor;
    public Color decorValue;

    public Color cardBgExp;
    public Color expValue;

    public Color cardBgDisabled;
    public Color cardInnerBgDisabled;

    public Color titleNormal;
    public Color titleDisabled;

    /// <summary>
    /// These are written by setColors and read straight after by the painting methods. They start
    /// white, so a resource state painted before any gene state gets a white inner background and
    /// title.
    /// </summary>
    private Color cardDarkColor = Color.white;
    private Color cardLightColor = Color.white;
    private Color valueColor = Color.white;
    private Color titleColor = Color.white;

	/// <summary>
	/// None has no case in setColors, so painting with it leaves the previous working colours as
	/// they were.
	/// </summary>
	public enum CardState
	{
		Working,
		Herding,
		Hound,
		Terrier,
		Toy,
        Disabled,
        Coin,
        Diamond,
        Token,
        Food,
        Exp,
        Decor,
        None
    }

    /// <summary>
    /// Maps gene ids 1 to 5 onto the five group states; any other id, such as 0 or 6, gives None.
    /// </summary>
    public CardState getCardStateByGene(int geneId){
        switch (geneId){
            case 1:
                return CardState.Working;
            case 2:
                return CardState.Herding;
            case 3:
                return CardState.Hound;
            case 4:
                return CardState.Terrier;
            case 5:
                return CardState.Toy;
            default:
                return CardState.None;
        }
    }

    /// <summary>
    /// Only assigns the colours a state defines. Coin, Diamond, Token, Food and Exp leave
    /// cardLightColor and titleColor unchanged, and Decor leaves cardLightColor unchanged.
    /// </summary>
    void setColors(CardState state){
        switch(state){
            case CardState.Coin:
                cardDarkColor = cardBgCoin;
                valueColor = coinValue;
                break;
            case CardState.Diamond:
                cardDarkColor = cardBgDiamond;
                valueColor = diamondValue;
                break;
            case CardState.Token:
                cardDarkColor = cardBgToken;
                valueColor = tokenValue;
                break;
            case CardState.Food:
                cardDarkColor = cardBgFood;
                valueColor = foodValue;
                break;
            case CardState.Exp:
                cardDarkColor = cardBgExp;
                valueColor = expValue;
                break;
            case CardState.Decor:
                cardDarkColor = cardBgDecor;
                valueColor = decorValue;
                titleColor = decorValue;
                break;
            case CardState.Working:
                cardDarkColor = cardBgWorking;
                cardLightColor = cardInnerBgWorking;
                // In gene groups the value text takes the outer background colour; for example,
                // Working paints text in cardBgWorking.
                valueColor = cardDarkColor;
                titleColor = titleNormal;
                break;
            case CardState.Herding:
                cardDarkColor = cardBgHerding;
                cardLightColor = cardInnerBgHerding;
                valueColor = cardDarkColor;
                titleColor = titleNormal;
                break;
            case CardState.Hound:
                cardDarkColor = cardBgHound;
                cardLightColor = cardInnerBgHound;
                valueColor = cardDarkColor;
                titleColor = titleNormal;
                break;
            case CardState.Terrier:
                cardDarkColor = cardBgTerrier;
                cardLightColor = cardInnerBgTerrier;
                valueColor = cardDarkColor;
                titleColor = titleNormal;
                break;
            case CardState.Toy:
                cardDarkColor = cardBgToy;
                cardLightColor = cardInnerBgToy;
                valueColor = cardDarkColor;
                titleColor = titleNormal;
                break;
            // Disabled uses titleDisabled for both value and title text.
            case CardState.Disabled:
                cardDarkColor = cardBgDisabled;
                cardLightColor = cardInnerBgDisabled;
                valueColor = titleDisabled;
                titleColor = titleDisabled;
                break;
        }
    }

    /// <summary>
    /// All three targets are required here, and the gene name takes valueColor, not titleColor.
    /// </summary>
    public void setCarouselCardColor(CardState state, SpriteRenderer bg, SpriteRenderer innerBg, TMPro.TextMeshPro geneName){
        setColors(state);
        bg.color = cardDarkColor;
        innerBg.color = cardLightColor;
        geneName.color = valueColor;
    }

    /// <summary>
    /// Only bg is required. Each optional label is painted only when passed, and xText and
    /// countText receive the dark colour as their effect colour rather than their text colour.
    /// </summary>
    public void setCardColor(CardState state, UISprite bg, UISprite innerBg = null, UILabel title = null, UILabel value = null, UILabel xText = null, UILabel countText = null){
        setColors(state);

        bg.color = cardDarkColor;
        if(title != null){
            title.color = titleColor;
            // The label keeps whichever style was last set, so every non-disabled state sets
            // Shadow again after a disabled one removed it.
            if(state == CardState.Disabled){
                title.effectStyle = UILabel.Effect.None;
            }else{
                title.effectStyle = UILabel.Effect.Shadow;
            }
            
        }
        
        if(innerBg != null){
            innerBg.color = cardLightColor;
        }
        
        if(value != null){
            value.color = valueColor;
        }
        
        if(xText != null){
            xText.effectColor = cardDarkColor;
        }
        
        if(countText != null){
            countText.effectColor = cardDarkColor;
        }
    }
}
