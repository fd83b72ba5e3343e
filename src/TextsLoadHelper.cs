/*
 * Asset holding an ordered list of Texts entries, each wrapping a single sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Texts", menuName = "ScriptableObjects/TextsScriptableObject", order = 2)]
public class TextsLoadHelper : ScriptableObject
{
    public List<Texts> allTexts;
}
[Serializable]
public class Texts
{
    public Sprite textSprite;
}
