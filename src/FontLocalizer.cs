/*
 * Chooses the Font and text Material a label should use from the device language, a FontType and a
 * FontColor. Awake stores the first FontLocalizer as the static instance and reads the language
 * once into a static field. The static getFont and getFontColor then walk an if-chain on that
 * language and return one of the references held on that instance. Both getters depend on Awake
 * having run first, because each value they return is read through instance. Inside the Unity
 * editor the language is not consulted, and the Latin font and material sets are used.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class FontLocalizer : MonoBehaviour
{
    /// <summary>
    /// Shared component that the static getters read every font and material from. It is null until
    /// a FontLocalizer runs Awake. A getter called before that throws a NullReferenceException as
    /// soon as it reaches a return that reads a field through it; only the final return null lines
    /// avoid it.
    /// </summary>
    [System.NonSerialized]
    public static FontLocalizer instance;
    
    /// <summary>
    /// Font slots set in the Inspector like any public component field. Which slot getFont hands
    /// out depends on the language branch, and an empty slot is returned as null with no fallback
    /// to another font.
    /// </summary>
    public Font ARIAL_BLACK_LATIN_FONT;
    public Font FACEBOLF_LATIN_CYRILLIC_FONT;
    public Font ARIAL_BOLD_CYRILLIC_FONT;
    public Font JAP_CHA_COR_FONT;
    public Font JP_FONT;
    
    /// <summary>
    /// Each family has one Material per FontColor case handled by getFontColor. In every branch
    /// getFontColor picks the set that belongs to the font getFont returns for the same language
    /// and FontType, such as ARIAL_BLACK materials with ARIAL_BLACK_LATIN_FONT for Normal. Fetching
    /// both with the same arguments therefore yields a font and material that belong together.
    /// </summary>
    public Material FONT_MAT_ARIAL_BLACK_WHITE;
    public Material FONT_MAT_ARIAL_BLACK_YELLOW;
    public Material FONT_MAT_ARIAL_BLACK_BLACK;
    public Material FONT_MAT_ARIAL_BLACK_RED;
    public Material FONT_MAT_ARIAL_BLACK_GREY;    
    
    /// <summary>
    /// Used for FontType.Special in every branch that switches on fontType. Its yellow entry is
    /// named FONT_MAT_FACEBOLF_YELL rather than ending in YELLOW like the other sets, so a search
    /// for the yellow fields by that suffix misses it.
    /// </summary>
    public Material FONT_MAT_FACEBOLF_WHITE;
    public Material FONT_MAT_FACEBOLF_BLACK;
    public Material FONT_MAT_FACEBOLF_RED;
    public Material FONT_MAT_FACEBOLF_YELL;
    public Material FONT_MAT_FACEBOLF_GREY;
    
    public Material FONT_MAT_ARIAL_BOLD_WHITE;
    public Material FONT_MAT_ARIAL_BOLD_BLACK;
    public Material FONT_MAT_ARIAL_BOLD_RED;
    public Material FONT_MAT_ARIAL_BOLD_YELLOW;
    public Material FONT_MAT_ARIAL_BOLD_GREY;
    
    /// <summary>
    /// Shared by the Korean and Chinese branches of getFontColor, which pick from it by colour
    /// alone whatever FontType is passed. This matches getFont handing out JAP_CHA_COR_FONT for
    /// both types in those languages.
    /// </summary>
    public Material FONT_MAT_JAP_CHA_COR_WHITE;
    public Material FONT_MAT_JAP_CHA_COR_BLACK;
    public Material FONT_MAT_JAP_CHA_COR_YELLOW;
    public Material FONT_MAT_JAP_CHA_COR_RED;
    public Material FONT_MAT_JAP_CHA_COR_GREY;
    
    /// <summary>
    /// Used only when the language is Japanese, again chosen by colour alone, to go with JP_FONT.
    /// </summary>
    public Material FONT_MAT_JP_FONT_WHITE;
    public Material FONT_MAT_JP_FONT_BLACK;
    public Material FONT_MAT_JP_FONT_YELLOW;
    public Material FONT_MAT_JP_FONT_RED;
    public Material FONT_MAT_JP_FONT_GREY;
    
    /// <summary>
    /// Device language, read only in Awake on the path that claims instance, then read by both
    /// getters on every call outside the editor. A language change while the app runs is picked up
    /// only if a new FontLocalizer later becomes instance.
    /// </summary>
    [System.NonSerialized]
    private static SystemLanguage systemLanguage;
    
    /// <summary>
    /// Keeps the first FontLocalizer as instance. A later one only prints a message and returns, so
    /// it neither replaces instance nor re-reads the language. It stays in the scene, but the
    /// getters never read its fields.
    /// </summary>
    public virtual void Awake()
    {
        // UnityEngine.Object's bool conversion is false for null and for a destroyed object. So
        // once the current instance is destroyed, the next FontLocalizer to wake takes over and
        // reads the language again.
        if(instance)
        {
            print("Only one instance of the FontLocalizer script in a scene is allowed");
            return;
        }
        
        instance = this;
        // Read right after instance is set, so the stored language is taken by the same Awake that
        // claimed instance. The branches below compare it against SystemLanguage members.
        systemLanguage = AndroidJavaUtils.GetApplicationSystemLanguage();    
    }
    
    /// <summary>
    /// Returns the Font for a FontType by language, read off instance. Japanese gets JP_FONT, and
    /// Korean and Chinese get JAP_CHA_COR_FONT, whatever the type. English, German, French,
    /// Spanish, Italian, Russian and every unlisted language get ARIAL_BLACK_LATIN_FONT for Normal
    /// and FACEBOLF_LATIN_CYRILLIC_FONT for Special. Example: getFont(FontType.Special) returns
    /// JAP_CHA_COR_FONT on a device set to Korean but FACEBOLF_LATIN_CYRILLIC_FONT in the editor.
    /// </summary>
    public static Font getFont(FontType fontType)
    {
        // Application.isEditor is true whenever the code runs inside the Unity editor, play mode
        // included. So the language table below is reached only in a built player, and
        // systemLanguage has no effect while testing in the editor.
        if (!Application.isEditor)
        {
            if ( systemLanguage == SystemLanguage.English)
            {
                // The language branches are tested top to bottom and the first match wins. Each
                // one holds a switch with only Normal and Special cases. Any other FontType value
                // leaves the switch without returning and drops to the return null at the end of
                // the method.
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            return instance.ARIAL_BLACK_LATIN_FONT;
                        }
                    case FontType.Special:
                        {
                            return instance.FACEBOLF_LATIN_CYRILLIC_FONT;
                        }
                }
            }
            else if ( systemLanguage == SystemLanguage.German)
            {
                // German gets the same Latin pair as English.
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            return instance.ARIAL_BLACK_LATIN_FONT;
                        }
                    case FontType.Special:
                        {
                            return instance.FACEBOLF_LATIN_CYRILLIC_FONT;
                        }
                }                
            }
            else if (systemLanguage == SystemLanguage.Japanese)
            {
                // Both cases return JP_FONT, so for Japanese a Special label is drawn in the same
                // font as Normal text.
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            return instance.JP_FONT;
                        }
                    case FontType.Special:
                        {
                            return instance.JP_FONT;
                        }
                }             
            }
            else if (systemLanguage == SystemLanguage.Korean)
            {
                // Korean uses JAP_CHA_COR_FONT for both types, not the JP_FONT of the Japanese
                // branch.
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            return instance.JAP_CHA_COR_FONT;
                        }
                    case FontType.Special:
                        {
                            return instance.JAP_CHA_COR_FONT;
                        }
                }  
            }
            else if (systemLanguage == SystemLanguage.Chinese)
            {
                // A separate copy of the Korean switch; keeping Korean and Chinese on one font
                // means editing both copies.
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            return instance.JAP_CHA_COR_FONT;
                        }
                    case FontType.Special:
                        {
                            return instance.JAP_CHA_COR_FONT;
                        }
                }                
            }
            else if (systemLanguage == SystemLanguage.French)
            {
                // French, Spanish and Italian each repeat the Latin pair. The final else returns
                // the same pair, so these three branches give exactly what an unlisted language
                // would.
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            return instance.ARIAL_BLACK_LATIN_FONT;
                            
                        }
                    case FontType.Special:
                        {
                            return instance.FACEBOLF_LATIN_CYRILLIC_FONT;
                        }
                }
            }
            else if (systemLanguage == SystemLanguage.Spanish)
            {
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            return instance.ARIAL_BLACK_LATIN_FONT;
                            
                        }
                    case FontType.Special:
                        {
                            return instance.FACEBOLF_LATIN_CYRILLIC_FONT;
                        }
                }
            }
            else if (systemLanguage == SystemLanguage.Italian)
            {
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            return instance.ARIAL_BLACK_LATIN_FONT;
                            
                        }
                    case FontType.Special:
                        {
                            return instance.FACEBOLF_LATIN_CYRILLIC_FONT;
                        }
                }
            }
            else if (systemLanguage == SystemLanguage.Russian)
            {
                // Russian also gets ARIAL_BLACK_LATIN_FONT for Normal and
                // FACEBOLF_LATIN_CYRILLIC_FONT for Special, the pair used by the Latin languages.
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            return instance.ARIAL_BLACK_LATIN_FONT;
                            
                        }
                    case FontType.Special:
                        {
                            return instance.FACEBOLF_LATIN_CYRILLIC_FONT;
                        }
                }
            }
            else
            {
                // Any language without its own branch, such as SystemLanguage.Portuguese or
                // SystemLanguage.Unknown, ends here. A new language needs its own branch only if
                // it should differ from this Latin pair.
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            return instance.ARIAL_BLACK_LATIN_FONT;
                            
                        }
                    case FontType.Special:
                        {
                            return instance.FACEBOLF_LATIN_CYRILLIC_FONT;
                        }
                }
            }
        }
        else
        {
            // In the editor this switch gives the same result as the English one, whatever
            // systemLanguage holds.
            switch (fontType)
            {
                case FontType.Normal:
                    {
                        return instance.ARIAL_BLACK_LATIN_FONT;
                    }
                case FontType.Special:
                    {
                        return instance.FACEBOLF_LATIN_CYRILLIC_FONT;
                    }
            }
        }
        
        // Reached only when fontType is neither Normal nor Special, since every language branch
        // returns for those two. The caller then gets null rather than a default font.
        return null;
    }
        
    /// <summary>
    /// Returns the Material for a FontType and FontColor, using the same language branches as
    /// getFont so the material matches the font. Latin languages, Russian, unlisted languages and
    /// the editor switch on fontType and then on color. Japanese, Korean and Chinese switch on
    /// color only and ignore fontType. Example: (FontType.Normal, FontColor.Red) gives
    /// FONT_MAT_ARIAL_BLACK_RED on an Italian device, FONT_MAT_JAP_CHA_COR_RED on a Chinese one,
    /// and FONT_MAT_ARIAL_BLACK_RED again in the editor.
    /// </summary>
    public static Material getFontColor(FontType fontType, FontColor color)
    {

        // Same editor test as getFont, so for one systemLanguage value both getters take matching
        // branches.
        if (!Application.isEditor)
        {
            if ( systemLanguage == SystemLanguage.English )
            {
                // Two-level lookup: the outer switch picks the ARIAL_BLACK or FACEBOLF set, and
                // the inner one picks the colour within it. A fontType other than Normal or
                // Special skips both and ends at the final return null.
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            // White, Black, Red, Yellow and Grey each map to one field. A
                            // FontColor value outside these five leaves this inner switch without
                            // a result.
                            switch (color)
                            {
                                case FontColor.White :
                                    return instance.FONT_MAT_ARIAL_BLACK_WHITE;
                                    
                                case FontColor.Black :
                                    return instance.FONT_MAT_ARIAL_BLACK_BLACK;
                                    
                                case FontColor.Red:
                                    return instance.FONT_MAT_ARIAL_BLACK_RED;
                                    
                                case FontColor.Yellow :
                                    return instance.FONT_MAT_ARIAL_BLACK_YELLOW;
                                    
                                case FontColor.Grey :
                                    return instance.FONT_MAT_ARIAL_BLACK_GREY;
                            }
                            // Reached only when color matched no case. It leaves the outer switch,
                            // and with nothing after the language chain the method ends at its
                            // final return null.
                            break;
                        }
                    case FontType.Special:
                        {
                            // Special takes the FACEBOLF set; for example, (Special, Yellow)
                            // returns FONT_MAT_FACEBOLF_YELL.
                            switch (color)
                            {
                                case FontColor.White :
                                    return instance.FONT_MAT_FACEBOLF_WHITE;
                                    
                                case FontColor.Black :
                                    return instance.FONT_MAT_FACEBOLF_BLACK;
                                    
                                case FontColor.Red:
                                    return instance.FONT_MAT_FACEBOLF_RED;
                                    
                                case FontColor.Yellow :
                                    return instance.FONT_MAT_FACEBOLF_YELL;
                                    
                                case FontColor.Grey :
                                    return instance.FONT_MAT_FACEBOLF_GREY;
                            }
                            break;
                        }
                }
            }
            else if ( systemLanguage == SystemLanguage.German )
            {
                // German repeats the English lookup field for field. A change to a Latin material
                // choice has to be copied into this branch, the French, Spanish, Italian, Russian
                // and final else branches, and the editor branch.
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            switch (color)
                            {
                                case FontColor.White :
                                    return instance.FONT_MAT_ARIAL_BLACK_WHITE;
                                    
                                case FontColor.Black :
                                    return instance.FONT_MAT_ARIAL_BLACK_BLACK;
                                    
                                case FontColor.Red:
                                    return instance.FONT_MAT_ARIAL_BLACK_RED;
                                    
                                case FontColor.Yellow :
                                    return instance.FONT_MAT_ARIAL_BLACK_YELLOW;
                                    
                                case FontColor.Grey :
                                    return instance.FONT_MAT_ARIAL_BLACK_GREY;
                            }
                            break;
                        }
                    case FontType.Special:
                        {
                            switch (color)
                            {
                                case FontColor.White :
                                    return instance.FONT_MAT_FACEBOLF_WHITE;
                                    
                                case FontColor.Black :
                                    return instance.FONT_MAT_FACEBOLF_BLACK;
                                    
                                case FontColor.Red:
                                    return instance.FONT_MAT_FACEBOLF_RED;
                                    
                                case FontColor.Yellow :
                                    return instance.FONT_MAT_FACEBOLF_YELL;
                                    
                                case FontColor.Grey :
                                    return instance.FONT_MAT_FACEBOLF_GREY;
                            }
                            break;
                        }
                }                
            }
            else if ( systemLanguage == SystemLanguage.Japanese )
            {
                // No fontType switch here: (Normal, Yellow) and (Special, Yellow) both return
                // FONT_MAT_JP_FONT_YELLOW, in line with getFont returning JP_FONT for both types.
                // An unmatched colour falls out of the chain to return null.
                switch (color)
                {
                    case FontColor.White :
                        return instance.FONT_MAT_JP_FONT_WHITE;
                        
                    case FontColor.Black :
                        return instance.FONT_MAT_JP_FONT_BLACK;
                        
                    case FontColor.Red:
                        return instance.FONT_MAT_JP_FONT_RED;
                        
                    case FontColor.Yellow :
                        return instance.FONT_MAT_JP_FONT_YELLOW;
                        
                    case FontColor.Grey :
                        return instance.FONT_MAT_JP_FONT_GREY;
                }
            }
            else if ( systemLanguage == SystemLanguage.Korean )
            {
                // Colour-only lookup into the JAP_CHA_COR set, the same set the Chinese branch
                // below reads.
                switch (color)
                {
                    case FontColor.White :
                        return instance.FONT_MAT_JAP_CHA_COR_WHITE;
                        
                    case FontColor.Black :
                        return instance.FONT_MAT_JAP_CHA_COR_BLACK;
                        
                    case FontColor.Red:
                        return instance.FONT_MAT_JAP_CHA_COR_RED;
                        
                    case FontColor.Yellow :
                        return instance.FONT_MAT_JAP_CHA_COR_YELLOW;
                        
                    case FontColor.Grey :
                        return instance.FONT_MAT_JAP_CHA_COR_GREY;
                }    
            }
            else if ( systemLanguage == SystemLanguage.Chinese )
            {
                // Separate copy of the Korean lookup. Keeping Korean and Chinese on the same
                // materials means editing both copies, along with the matching getFont branches.
                switch (color)
                {
                    case FontColor.White :
                        return instance.FONT_MAT_JAP_CHA_COR_WHITE;
                        
                    case FontColor.Black :
                        return instance.FONT_MAT_JAP_CHA_COR_BLACK;
                        
                    case FontColor.Red:
                        return instance.FONT_MAT_JAP_CHA_COR_RED;
                        
                    case FontColor.Yellow :
                        return instance.FONT_MAT_JAP_CHA_COR_YELLOW;
                        
                    case FontColor.Grey :
                        return instance.FONT_MAT_JAP_CHA_COR_GREY;
                }                 
            }
            else if (systemLanguage == SystemLanguage.French)
            {
                // French, Spanish, Italian and Russian each repeat the English two-level lookup.
                // They return the same fields the final else would return for an unlisted
                // language.
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            switch (color)
                            {
                                case FontColor.White :
                                    return instance.FONT_MAT_ARIAL_BLACK_WHITE;
                                    
                                case FontColor.Black :
                                    return instance.FONT_MAT_ARIAL_BLACK_BLACK;
                                    
                                case FontColor.Red:
                                    return instance.FONT_MAT_ARIAL_BLACK_RED;
                                    
                                case FontColor.Yellow :
                                    return instance.FONT_MAT_ARIAL_BLACK_YELLOW;
                                    
                                case FontColor.Grey :
                                    return instance.FONT_MAT_ARIAL_BLACK_GREY;
                            }
                            break;
                        }
                    case FontType.Special:
                        {
                            switch (color)
                            {
                                case FontColor.White :
                                    return instance.FONT_MAT_FACEBOLF_WHITE;
                                    
                                case FontColor.Black :
                                    return instance.FONT_MAT_FACEBOLF_BLACK;
                                    
                                case FontColor.Red:
                                    return instance.FONT_MAT_FACEBOLF_RED;
                                    
                                case FontColor.Yellow :
                                    return instance.FONT_MAT_FACEBOLF_YELL;
                                    
                                case FontColor.Grey :
                                    return instance.FONT_MAT_FACEBOLF_GREY;
                            }
                            break;
                        }
                }
            }
            else if (systemLanguage == SystemLanguage.Spanish)
            {
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            switch (color)
                            {
                                case FontColor.White :
                                    return instance.FONT_MAT_ARIAL_BLACK_WHITE;
                                    
                                case FontColor.Black :
                                    return instance.FONT_MAT_ARIAL_BLACK_BLACK;
                                    
                                case FontColor.Red:
                                    return instance.FONT_MAT_ARIAL_BLACK_RED;
                                    
                                case FontColor.Yellow :
                                    return instance.FONT_MAT_ARIAL_BLACK_YELLOW;
                                    
                                case FontColor.Grey :
                                    return instance.FONT_MAT_ARIAL_BLACK_GREY;
                            }
                            break;
                        }
                    case FontType.Special:
                        {
                            switch (color)
                            {
                                case FontColor.White :
                                    return instance.FONT_MAT_FACEBOLF_WHITE;
                                    
                                case FontColor.Black :
                                    return instance.FONT_MAT_FACEBOLF_BLACK;
                                    
                                case FontColor.Red:
                                    return instance.FONT_MAT_FACEBOLF_RED;
                                    
                                case FontColor.Yellow :
                                    return instance.FONT_MAT_FACEBOLF_YELL;
                                    
                                case FontColor.Grey :
                                    return instance.FONT_MAT_FACEBOLF_GREY;
                            }
                            break;
                        }
                }
            }
            else if (systemLanguage == SystemLanguage.Italian)
            {
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            switch (color)
                            {
                                case FontColor.White :
                                    return instance.FONT_MAT_ARIAL_BLACK_WHITE;
                                    
                                case FontColor.Black :
                                    return instance.FONT_MAT_ARIAL_BLACK_BLACK;
                                    
                                case FontColor.Red:
                                    return instance.FONT_MAT_ARIAL_BLACK_RED;
                                    
                                case FontColor.Yellow :
                                    return instance.FONT_MAT_ARIAL_BLACK_YELLOW;
                                    
                                case FontColor.Grey :
                                    return instance.FONT_MAT_ARIAL_BLACK_GREY;
                            }
                            break;
                        }
                    case FontType.Special:
                        {
                            switch (color)
                            {
                                case FontColor.White :
                                    return instance.FONT_MAT_FACEBOLF_WHITE;
                                    
                                case FontColor.Black :
                                    return instance.FONT_MAT_FACEBOLF_BLACK;
                                    
                                case FontColor.Red:
                                    return instance.FONT_MAT_FACEBOLF_RED;
                                    
                                case FontColor.Yellow :
                                    return instance.FONT_MAT_FACEBOLF_YELL;
                                    
                                case FontColor.Grey :
                                    return instance.FONT_MAT_FACEBOLF_GREY;
                            }
                            break;
                        }
                }
            }
            else if (systemLanguage == SystemLanguage.Russian)
            {
                // Russian gets the ARIAL_BLACK and FACEBOLF materials, matching the
                // ARIAL_BLACK_LATIN_FONT and FACEBOLF_LATIN_CYRILLIC_FONT that getFont returns for
                // Russian.
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            switch (color)
                            {
                                case FontColor.White :
                                    return instance.FONT_MAT_ARIAL_BLACK_WHITE;
                                    
                                case FontColor.Black :
                                    return instance.FONT_MAT_ARIAL_BLACK_BLACK;
                                    
                                case FontColor.Red:
                                    return instance.FONT_MAT_ARIAL_BLACK_RED;
                                    
                                case FontColor.Yellow :
                                    return instance.FONT_MAT_ARIAL_BLACK_YELLOW;
                                    
                                case FontColor.Grey :
                                    return instance.FONT_MAT_ARIAL_BLACK_GREY;
                            }
                            break;
                        }
                    case FontType.Special:
                        {
                            switch (color)
                            {
                                case FontColor.White :
                                    return instance.FONT_MAT_FACEBOLF_WHITE;
                                    
                                case FontColor.Black :
                                    return instance.FONT_MAT_FACEBOLF_BLACK;
                                    
                                case FontColor.Red:
                                    return instance.FONT_MAT_FACEBOLF_RED;
                                    
                                case FontColor.Yellow :
                                    return instance.FONT_MAT_FACEBOLF_YELL;
                                    
                                case FontColor.Grey :
                                    return instance.FONT_MAT_FACEBOLF_GREY;
                            }
                            break;
                        }
                }
            }
            else
            {
                // Fallback for every language without a branch above; it returns the same
                // materials as English.
                switch (fontType)
                {
                    case FontType.Normal:
                        {
                            switch (color)
                            {
                                case FontColor.White :
                                    return instance.FONT_MAT_ARIAL_BLACK_WHITE;
                                    
                                case FontColor.Black :
                                    return instance.FONT_MAT_ARIAL_BLACK_BLACK;
                                    
                                case FontColor.Red:
                                    return instance.FONT_MAT_ARIAL_BLACK_RED;
                                    
                                case FontColor.Yellow :
                                    return instance.FONT_MAT_ARIAL_BLACK_YELLOW;
                                    
                                case FontColor.Grey :
                                    return instance.FONT_MAT_ARIAL_BLACK_GREY;
                            }
                            break;
                        }
                    case FontType.Special:
                        {
                            switch (color)
                            {
                                case FontColor.White :
                                    return instance.FONT_MAT_FACEBOLF_WHITE;
                                    
                                case FontColor.Black :
                                    return instance.FONT_MAT_FACEBOLF_BLACK;
                                    
                                case FontColor.Red:
                                    return instance.FONT_MAT_FACEBOLF_RED;
                                    
                                case FontColor.Yellow :
                                    return instance.FONT_MAT_FACEBOLF_YELL;
                                    
                                case FontColor.Grey :
                                    return instance.FONT_MAT_FACEBOLF_GREY;
                            }
                            break;
                        }
                }
            }
        }
        else
        {
            // The editor branch matches the English one.
            switch (fontType)
            {
                // Trace: in the editor, (Normal, Grey) returns FONT_MAT_ARIAL_BLACK_GREY here even
                // if systemLanguage holds Japanese. A built player would return
                // FONT_MAT_JP_FONT_GREY for the same call.
                case FontType.Normal:
                    {
                        switch (color)
                        {
                            case FontColor.White :
                                return instance.FONT_MAT_ARIAL_BLACK_WHITE;
                                
                            case FontColor.Black :
                                return instance.FONT_MAT_ARIAL_BLACK_BLACK;
                                
                            case FontColor.Red:
                                return instance.FONT_MAT_ARIAL_BLACK_RED;
                                
                            case FontColor.Yellow :
                                return instance.FONT_MAT_ARIAL_BLACK_YELLOW;
                                
                            case FontColor.Grey :
                                return instance.FONT_MAT_ARIAL_BLACK_GREY;
                        }
                        break;
                    }
                case FontType.Special:
                    {
                        switch (color)
                        {
                            case FontColor.White :
                                return instance.FONT_MAT_FACEBOLF_WHITE;
                                
                            case FontColor.Black :
                                return instance.FONT_MAT_FACEBOLF_BLACK;
                                
                            case FontColor.Red:
                                return instance.FONT_MAT_FACEBOLF_RED;
                                
                            case FontColor.Yellow :
                                return instance.FONT_MAT_FACEBOLF_YELL;
                                
                            case FontColor.Grey :
                                return instance.FONT_MAT_FACEBOLF_GREY;
                        }
                        // Like the other inner breaks, this exits the switch for an unmatched
                        // colour and lets the method fall through to return null.
                        break;
                    }
            }
        }
        
        
        // Reached for an unhandled type or colour combination.
        return null;
    }
}
