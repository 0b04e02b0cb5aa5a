/*
 * Names colors as int constants with one byte per channel: red in the lowest byte, green in the
 * next, blue in the third, and the top byte zero. So ocColorRed is 255 (0x0000FF), ocColorGreen
 * 65280 (0x00FF00) and ocColorBlue 16711680 (0xFF0000).
 */
namespace LatNavNet
{
    /// <summary>
    /// Static and internal, so it cannot be instantiated and is seen only in this assembly; every
    /// member is a const, so its value is copied into each caller at compile time and a changed
    /// value takes effect only when those callers are rebuilt.
    /// </summary>
    internal static class OC_COLOR
    {

        #region Constants
        /// <summary>
        /// Holds 65535 (0x00FFFF: red 255, green 255, blue 0), the same number as ocColorYellow at
        /// the end of the list, so the two compare equal and cannot both be case labels in one
        /// switch.
        /// </summary>
        public const int ocDefaultColor = 65535;

        /// <summary>
        /// Worked decode: 16775408 is 0xFFF8F0, giving blue 255, green 248 and red 240; RGB hex
        /// from ordinary color tables has its first and last bytes swapped relative to this layout,
        /// so such values must be reversed before being added here.
        /// </summary>
        public const int ocColorAliceBlue = 16775408;

        public const int ocColorAntiqueWhite = 14150650;

        public const int ocColorAquamarine = 13959039;

        public const int ocColorAzure = 16777200;

        public const int ocColorBeige = 14480885;

        public const int ocColorBisque = 12903679;

        /// <summary>
        /// Zero in every byte; ocColorGray0 further down holds the same value and compares equal to
        /// it.
        /// </summary>
        public const int ocColorBlack = 0;

        public const int ocColorBlanchedAlmond = 13495295;

        /// <summary>
        /// 255 shifted left by 16 bits is 16711680, so only the blue byte is set.
        /// </summary>
        public const int ocColorBlue = 16711680;

        public const int ocColorBlueViolet = 14822282;

        public const int ocColorBrown = 2763429;

        public const int ocColorBurlywood = 8894686;

        public const int ocColorCadetBlue = 10526303;

        public const int ocColorChartreuse = 65407;

        public const int ocColorChocolate = 1993170;

        public const int ocColorCoral = 5275647;

        public const int ocColorCornflowerBlue = 15570276;

        public const int ocColorCornsilk = 14481663;

        /// <summary>
        /// 16776960 is 0xFFFF00: green and blue at 255 with red at zero.
        /// </summary>
        public const int ocColorCyan = 16776960;

        public const int ocColorDarkGoldenrod = 755384;

        /// <summary>
        /// 25600 is 100 × 256, so only the green byte is set, at 100.
        /// </summary>
        public const int ocColorDarkGreen = 25600;

        public const int ocColorDarkKhaki = 7059389;

        public const int ocColorDarkOliveGreen = 3107669;

        /// <summary>
        /// 36095 is 0x8CFF: red 255, green 140, blue 0. Gold 55295 (green 215), Orange 42495 (green
        /// 165) and OrangeRed 17919 (green 69) also keep red at 255 and blue at 0, so they differ
        /// only in the green byte and all fit in two bytes.
        /// </summary>
        public const int ocColorDarkOrange = 36095;

        public const int ocColorDarkOrchid = 13382297;

        public const int ocColorDarkSalmon = 8034025;

        public const int ocColorDarkSeaGreen = 9419919;

        public const int ocColorDarkSlateBlue = 9125192;

        public const int ocColorDarkSlateGray = 5197615;

        public const int ocColorDarkTurquoise = 13749760;

        public const int ocColorDarkViolet = 13828244;

        public const int ocColorDeepPink = 9639167;

        public const int ocColorDeepSkyBlue = 16760576;

        public const int ocColorDodgerBlue = 16748574;

        public const int ocColorFirebrick = 2237106;

        public const int ocColorFloralWhite = 15792895;

        public const int ocColorForestGreen = 2263842;

        public const int ocColorGainsboro = 14474460;

        public const int ocColorGhostWhite = 16775416;

        public const int ocColorGold = 55295;

        public const int ocColorGoldenrod = 2139610;

        /// <summary>
        /// 12500670 is 0xBEBEBE, 190 in each channel; this is not one of the numbered gray steps,
        /// since Gray74 is 189 and Gray75 is 191 per channel.
        /// </summary>
        public const int ocColorGray = 12500670;

        /// <summary>
        /// The numbered grays have equal red, green and blue bytes, so each value is its channel
        /// level times 65793 (65536 + 256 + 1), with the level near N × 2.55. Examples: Gray1 = 3 ×
        /// 65793 = 197379, Gray20 = 51 × 65793 = 3355443.
        /// </summary>
        public const int ocColorGray0 = 0;

        public const int ocColorGray1 = 197379;

        public const int ocColorGray2 = 328965;

        public const int ocColorGray3 = 526344;

        public const int ocColorGray4 = 657930;

        public const int ocColorGray5 = 855309;

        public const int ocColorGray6 = 986895;

        public const int ocColorGray7 = 1184274;

        public const int ocColorGray8 = 1315860;

        public const int ocColorGray9 = 1513239;

        public const int ocColorGray10 = 1710618;

        public const int ocColorGray11 = 1842204;

        public const int ocColorGray12 = 2039583;

        public const int ocColorGray13 = 2171169;

        public const int ocColorGray14 = 2368548;

        public const int ocColorGray15 = 2500134;

        public const int ocColorGray16 = 2697513;

        public const int ocColorGray17 = 2829099;

        public const int ocColorGray18 = 3026478;

        public const int ocColorGray19 = 3158064;

        public const int ocColorGray20 = 3355443;

        public const int ocColorGray21 = 3552822;

        public const int ocColorGray22 = 3684408;

        public const int ocColorGray23 = 3881787;

        public const int ocColorGray24 = 4013373;

        /// <summary>
        /// 64 per channel: 25 × 2.55 = 63.75, and 64 × 65793 = 4210752.
        /// </summary>
        public const int ocColorGray25 = 4210752;

        public const int ocColorGray26 = 4342338;

        public const int ocColorGray27 = 4539717;

        public const int ocColorGray28 = 4671303;

        public const int ocColorGray29 = 4868682;

        public const int ocColorGray30 = 5066061;

        public const int ocColorGray31 = 5197647;

        public const int ocColorGray32 = 5395026;

        public const int ocColorGray33 = 5526612;

        public const int ocColorGray34 = 5723991;

        public const int ocColorGray35 = 5855577;

        public const int ocColorGray36 = 6052956;

        public const int ocColorGray37 = 6184542;

        public const int ocColorGray38 = 6381921;

        public const int ocColorGray39 = 6513507;

        public const int ocColorGray40 = 6710886;

        public const int ocColorGray41 = 6908265;

        public const int ocColorGray42 = 7039851;

        public const int ocColorGray43 = 7237230;

        public const int ocColorGray44 = 7368816;

        public const int ocColorGray45 = 7566195;

        public const int ocColorGray46 = 7697781;

        public const int ocColorGray47 = 7895160;

        public const int ocColorGray48 = 8026746;

        public const int ocColorGray49 = 8224125;

        /// <summary>
        /// 127 per channel (0x7F7F7F = 8355711). Here 50 × 2.55 = 127.5 gives 127, while Gray10
        /// turns 25.5 into 26, so the levels do not follow one rounding rule and cannot be
        /// regenerated by a formula without changing some values.
        /// </summary>
        public const int ocColorGray50 = 8355711;

        public const int ocColorGray51 = 8553090;

        public const int ocColorGray52 = 8750469;

        public const int ocColorGray53 = 8882055;

        public const int ocColorGray54 = 9079434;

        public const int ocColorGray55 = 9211020;

        public const int ocColorGray56 = 9408399;

        public const int ocColorGray57 = 9539985;

        public const int ocColorGray58 = 9737364;

        public const int ocColorGray59 = 9868950;

        public const int ocColorGray60 = 10066329;

        public const int ocColorGray61 = 10263708;

        public const int ocColorGray62 = 10395294;

        public const int ocColorGray63 = 10592673;

        public const int ocColorGray64 = 10724259;

        public const int ocColorGray65 = 10921638;

        public const int ocColorGray66 = 11053224;

        public const int ocColorGray67 = 11250603;

        public const int ocColorGray68 = 11382189;

        public const int ocColorGray69 = 11579568;

        public const int ocColorGray70 = 11776947;

        public const int ocColorGray71 = 11908533;

        public const int ocColorGray72 = 12105912;

        public const int ocColorGray73 = 12237498;

        public const int ocColorGray74 = 12434877;

        public const int ocColorGray75 = 12566463;

        public const int ocColorGray76 = 12763842;

        public const int ocColorGray77 = 12895428;

        public const int ocColorGray78 = 13092807;

        public const int ocColorGray79 = 13224393;

        public const int ocColorGray80 = 13421772;

        public const int ocColorGray81 = 13619151;

        public const int ocColorGray82 = 13750737;

        public const int ocColorGray83 = 13948116;

        public const int ocColorGray84 = 14079702;

        public const int ocColorGray85 = 14277081;

        public const int ocColorGray86 = 14408667;

        public const int ocColorGray87 = 14606046;

        public const int ocColorGray88 = 14737632;

        public const int ocColorGray89 = 14935011;

        public const int ocColorGray90 = 15066597;

        public const int ocColorGray91 = 15263976;

        public const int ocColorGray92 = 15461355;

        public const int ocColorGray93 = 15592941;

        public const int ocColorGray94 = 15790320;

        public const int ocColorGray95 = 15921906;

        public const int ocColorGray96 = 16119285;

        public const int ocColorGray97 = 16250871;

        public const int ocColorGray98 = 16448250;

        /// <summary>
        /// Top of the series: 252 × 65793 = 16579836, three below full intensity in each channel.
        /// </summary>
        public const int ocColorGray99 = 16579836;

        public const int ocColorGreen = 65280;

        public const int ocColorGreenYellow = 3145645;

        public const int ocColorHoneydew = 15794160;

        public const int ocColorHotPink = 11823615;

        public const int ocColorIndianRed = 6053069;

        /// <summary>
        /// Ivory and Honeydew share green 255 and blue 240 and differ only in the red byte, 255
        /// against 240, so their values are exactly 15 apart.
        /// </summary>
        public const int ocColorIvory = 15794175;

        public const int ocColorKhaki = 9234160;

        public const int ocColorLavender = 16443110;

        public const int ocColorLavenderBlush = 16118015;

        public const int ocColorLawnGreen = 64636;

        public const int ocColorLemonChiffon = 13499135;

        public const int ocColorLightBlue = 15128749;

        public const int ocColorLightCoral = 8421616;

        public const int ocColorLightCyan = 16777184;

        public const int ocColorLightGoldenrod = 8576494;

        public const int ocColorLightGoldenrodYellow = 13826810;

        public const int ocColorLightGray = 13882323;

        public const int ocColorLightPink = 12695295;

        public const int ocColorLightSalmon = 8036607;

        public const int ocColorLightSeaGreen = 11186720;

        public const int ocColorLightSkyBlue = 16436871;

        public const int ocColorLightSlateBlue = 16740484;

        public const int ocColorLightSlateGray = 10061943;

        public const int ocColorLightSteelBlue = 14599344;

        public const int ocColorLightYellow = 14745599;

        public const int ocColorLimeGreen = 3329330;

        public const int ocColorLinen = 15134970;

        public const int ocColorMagenta = 16711935;

        /// <summary>
        /// 6303920 is 0x6030B0: blue 96, green 48, red 176.
        /// </summary>
        public const int ocColorMaroon = 6303920;

        public const int ocColorMediumAquamarine = 11193702;

        public const int ocColorMediumBlue = 13434880;

        public const int ocColorMediumOrchid = 13850042;

        public const int ocColorMediumPurple = 14381203;

        public const int ocColorMediumSeaGreen = 7451452;

        public const int ocColorMediumSlateBlue = 15624315;

        public const int ocColorMediumSpringGreen = 10156544;

        public const int ocColorMediumTurquoise = 13422920;

        public const int ocColorMediumVioletRed = 8721863;

        /// <summary>
        /// 112 × 65536 + 25 × 256 + 25 = 7340032 + 6400 + 25 = 7346457: blue 112, green and red 25.
        /// </summary>
        public const int ocColorMidnightBlue = 7346457;

        public const int ocColorMintCream = 16449525;

        public const int ocColorMistyRose = 14804223;

        public const int ocColorMoccasin = 11920639;

        public const int ocColorNavajoWhite = 11394815;

        /// <summary>
        /// 8388608 is 128 shifted left by 16 bits (0x800000), so only blue is set, at half
        /// intensity.
        /// </summary>
        public const int ocColorNavyBlue = 8388608;

        public const int ocColorOldLace = 15136253;

        public const int ocColorOliveDrab = 2330219;

        public const int ocColorOrange = 42495;

        public const int ocColorOrangeRed = 17919;

        public const int ocColorOrchid = 14053594;

        public const int ocColorPaleGoldenrod = 11200750;

        public const int ocColorPaleGreen = 10025880;

        public const int ocColorPaleTurquoise = 15658671;

        public const int ocColorPaleVioletRed = 9662683;

        public const int ocColorPapayaWhip = 14020607;

        public const int ocColorPeachPuff = 12180223;

        public const int ocColorPeru = 4163021;

        public const int ocColorPink = 13353215;

        public const int ocColorPlum = 14524637;

        public const int ocColorPowderBlue = 15130800;

        public const int ocColorPurple = 15736992;

        public const int ocColorRed = 255;

        public const int ocColorRosyBrown = 9408444;

        public const int ocColorRoyalBlue = 14772545;

        public const int ocColorSaddleBrown = 1262987;

        public const int ocColorSalmon = 7504122;

        public const int ocColorSandyBrown = 6333684;

        public const int ocColorSeaGreen = 5737262;

        public const int ocColorSeashell = 15660543;

        public const int ocColorSienna = 2970272;

        public const int ocColorSkyBlue = 15453831;

        public const int ocColorSlateBlue = 13458026;

        public const int ocColorSlateGray = 9470064;

        public const int ocColorSnow = 16448255;

        public const int ocColorSpringGreen = 8388352;

        public const int ocColorSteelBlue = 11829830;

        public const int ocColorTan = 9221330;

        public const int ocColorThistle = 14204888;

        /// <summary>
        /// 4678655 is 71 × 65536 + 99 × 256 + 255: blue 71, green 99, red 255.
        /// </summary>
        public const int ocColorTomato = 4678655;

        public const int ocColorTurquoise = 13688896;

        public const int ocColorViolet = 15631086;

        public const int ocColorVioletRed = 9445584;

        public const int ocColorWheat = 11788021;

        /// <summary>
        /// All three bytes at 255 (0xFFFFFF). Every constant in this class lies between 0 and this
        /// value, so none uses the top byte and none is negative.
        /// </summary>
        public const int ocColorWhite = 16777215;

        /// <summary>
        /// 0x00FFFF, full red plus full green with blue at zero.
        /// </summary>
        public const int ocColorYellow = 65535;

        /// <summary>
        /// 3329434 is 50 × 65536 + 205 × 256 + 154: blue 50, green 205, red 154. ocColorLimeGreen
        /// holds 3329330, which differs only in its red byte (50), hence the gap of 104 between
        /// them.
        /// </summary>
        public const int ocColorYellowGreen = 3329434;
        #endregion
    }

}
