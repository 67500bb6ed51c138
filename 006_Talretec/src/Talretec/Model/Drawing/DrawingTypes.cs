namespace Talretec.Model.Drawing
{
    // The member names below are the DrawingML attribute values they are written as.

    /// <summary>
    /// Theme colour slots (ST_SchemeColorVal).
    /// </summary>
    public enum eSchemeType
    {
        bg1, tx1, bg2, tx2,
        accent1, accent2, accent3, accent4, accent5, accent6,
        hlink, folHlink, phClr,
        dk1, lt1, dk2, lt2
    }

    /// <summary>
    /// System colours (ST_SystemColorVal); the two names that start with a digit carry a leading
    /// underscore, which TypeConverter removes.
    /// </summary>
    public enum eSystemType
    {
        scrollBar, background, activeCaption, inactiveCaption, menu, window, windowFrame, menuText,
        windowText, captionText, activeBorder, inactiveBorder, appWorkspace, highlight, highlightText,
        btnFace, btnShadow, grayText, btnText, inactiveCaptionText, btnHighlight, _3dDkShadow, _3dLight,
        infoText, infoBk, hotLight, gradientActiveCaption, gradientInactiveCaption, menuHighlight, menuBar
    }

    /// <summary>
    /// Preset colours (ST_PresetColorVal).
    /// </summary>
    public enum ePresetType
    {
        aliceBlue, antiqueWhite, aqua, aquamarine, azure, beige, bisque, black, blanchedAlmond, blue,
        blueViolet, brown, burlyWood, cadetBlue, chartreuse, chocolate, coral, cornflowerBlue, cornsilk,
        crimson, cyan, dkBlue, dkCyan, dkGoldenrod, dkGray, dkGreen, dkKhaki, dkMagenta, dkOliveGreen,
        dkOrange, dkOrchid, dkRed, dkSalmon, dkSeaGreen, dkSlateBlue, dkSlateGray, dkTurquoise, dkViolet,
        deepPink, deepSkyBlue, dimGray, dodgerBlue, firebrick, floralWhite, forestGreen, fuchsia,
        gainsboro, ghostWhite, gold, goldenrod, gray, green, greenYellow, honeydew, hotPink, indianRed,
        indigo, ivory, khaki, lavender, lavenderBlush, lawnGreen, lemonChiffon, ltBlue, ltCoral, ltCyan,
        ltGoldenrodYellow, ltGray, ltGreen, ltPink, ltSalmon, ltSeaGreen, ltSkyBlue, ltSlateGray,
        ltSteelBlue, ltYellow, lime, limeGreen, linen, magenta, maroon, medAquamarine, medBlue, medOrchid,
        medPurple, medSeaGreen, medSlateBlue, medSpringGreen, medTurquoise, medVioletRed, midnightBlue,
        mintCream, mistyRose, moccasin, navajoWhite, navy, oldLace, olive, oliveDrab, orange, orangeRed,
        orchid, paleGoldenrod, paleGreen, paleTurquoise, paleVioletRed, papayaWhip, peachPuff, peru, pink,
        plum, powderBlue, purple, red, rosyBrown, royalBlue, saddleBrown, salmon, sandyBrown, seaGreen,
        seaShell, sienna, silver, skyBlue, slateBlue, slateGray, snow, springGreen, steelBlue, tan, teal,
        thistle, tomato, turquoise, violet, wheat, white, whiteSmoke, yellow, yellowGreen
    }

    /// <summary>
    /// Preset geometries (ST_ShapeType); none is a geometry without a preset.
    /// </summary>
    public enum eShapeType
    {
        none,
        line, lineInv, triangle, rtTriangle, rect, diamond, parallelogram, trapezoid, nonIsoscelesTrapezoid,
        pentagon, hexagon, heptagon, octagon, decagon, dodecagon, star4, star5, star6, star7, star8, star10,
        star12, star16, star24, star32, roundRect, round1Rect, round2SameRect, round2DiagRect, snipRoundRect,
        snip1Rect, snip2SameRect, snip2DiagRect, plaque, ellipse, teardrop, homePlate, chevron, pieWedge, pie,
        blockArc, donut, noSmoking, rightArrow, leftArrow, upArrow, downArrow, stripedRightArrow,
        notchedRightArrow, bentUpArrow, leftRightArrow, upDownArrow, leftUpArrow, leftRightUpArrow,
        quadArrow, leftArrowCallout, rightArrowCallout, upArrowCallout, downArrowCallout,
        leftRightArrowCallout, upDownArrowCallout, quadArrowCallout, bentArrow, uturnArrow, circularArrow,
        leftCircularArrow, leftRightCircularArrow, curvedRightArrow, curvedLeftArrow, curvedUpArrow,
        curvedDownArrow, swooshArrow, cube, can, lightningBolt, heart, sun, moon, smileyFace,
        irregularSeal1, irregularSeal2, foldedCorner, bevel, frame, halfFrame, corner, diagStripe, chord,
        arc, leftBracket, rightBracket, leftBrace, rightBrace, bracketPair, bracePair, straightConnector1,
        bentConnector2, bentConnector3, bentConnector4, bentConnector5, curvedConnector2, curvedConnector3,
        curvedConnector4, curvedConnector5, callout1, callout2, callout3, accentCallout1, accentCallout2,
        accentCallout3, borderCallout1, borderCallout2, borderCallout3, accentBorderCallout1,
        accentBorderCallout2, accentBorderCallout3, wedgeRectCallout, wedgeRoundRectCallout,
        wedgeEllipseCallout, cloudCallout, cloud, ribbon, ribbon2, ellipseRibbon, ellipseRibbon2,
        leftRightRibbon, verticalScroll, horizontalScroll, wave, doubleWave, plus, flowChartProcess,
        flowChartDecision, flowChartInputOutput, flowChartPredefinedProcess, flowChartInternalStorage,
        flowChartDocument, flowChartMultidocument, flowChartTerminator, flowChartPreparation,
        flowChartManualInput, flowChartManualOperation, flowChartConnector, flowChartPunchedCard,
        flowChartPunchedTape, flowChartSummingJunction, flowChartOr, flowChartCollate, flowChartSort,
        flowChartExtract, flowChartMerge, flowChartOfflineStorage, flowChartOnlineStorage,
        flowChartMagneticTape, flowChartMagneticDisk, flowChartMagneticDrum, flowChartDisplay,
        flowChartDelay, flowChartAlternateProcess, flowChartOffpageConnector, actionButtonBlank,
        actionButtonHome, actionButtonHelp, actionButtonInformation, actionButtonForwardNext,
        actionButtonBackPrevious, actionButtonEnd, actionButtonBeginning, actionButtonReturn,
        actionButtonDocument, actionButtonSound, actionButtonMovie, gear6, gear9, funnel, mathPlus,
        mathMinus, mathMultiply, mathDivide, mathEqual, mathNotEqual, cornerTabs, squareTabs, plaqueTabs,
        chartX, chartStar, chartPlus
    }

    /// <summary>
    /// Locks of a shape, picture, group or connector (the attributes of spLocks and its kin).
    /// </summary>
    public enum eLockType
    {
        noGrp, noUngrp, noSelect, noRot, noChangeAspect, noMove, noResize, noEditPoints,
        noAdjustHandles, noChangeArrowheads, noChangeShapeType, noTextEdit, noCrop
    }

    /// <summary>
    /// Alignment of a tile in its fill area (ST_RectAlignment).
    /// </summary>
    public enum eRectAlign
    {
        tl, t, tr, l, ctr, r, bl, b, br
    }

    /// <summary>
    /// How a fill repeats: stretch for a picture stretched over the area, otherwise the tile flip
    /// mode (ST_TileFlipMode) written as flip.
    /// </summary>
    public enum eTileStyle
    {
        none, x, y, xy, stretch
    }

    /// <summary>
    /// Pattern fills (ST_PresetPatternVal).
    /// </summary>
    public enum eHatchStyle
    {
        pct5, pct10, pct20, pct25, pct30, pct40, pct50, pct60, pct70, pct75, pct80, pct90, horz, vert,
        ltHorz, ltVert, dkHorz, dkVert, narHorz, narVert, dashHorz, dashVert, cross, dnDiag, upDiag,
        ltDnDiag, ltUpDiag, dkDnDiag, dkUpDiag, wdDnDiag, wdUpDiag, dashDnDiag, dashUpDiag, diagCross,
        smCheck, lgCheck, smGrid, lgGrid, dotGrid, smConfetti, lgConfetti, horzBrick, diagBrick,
        solidDmnd, openDmnd, dotDmnd, plaid, sphere, weave, divot, shingle, wave, trellis, zigZag
    }

    /// <summary>
    /// Where a line lies on the outline (ST_PenAlignment); inner is written as "in".
    /// </summary>
    public enum ePenAlignStyle
    {
        ctr, inner
    }

    /// <summary>
    /// Line ends (ST_LineCap).
    /// </summary>
    public enum eLineCapStyle
    {
        rnd, sq, flat
    }

    /// <summary>
    /// Line joins, written as the elements round, bevel and miter.
    /// </summary>
    public enum eLineJoinStyle
    {
        round, bevel, miter
    }
}
