/*
 * Screen type that adds nothing, so all its behaviour comes from NL2DBaseUI.
 */
using System;

[Serializable]
public class NL2DSetUI : NL2DBaseUI
{
}
