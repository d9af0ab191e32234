/*
 * Level-up screen that adds nothing; all its behaviour comes from NL2DBaseUI.
 */
using System;

[Serializable]
public class NL2DLevelupUI : NL2DBaseUI
{
}
