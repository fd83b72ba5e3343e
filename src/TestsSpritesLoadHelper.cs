/*
 * Asset that maps a definition ID and an exercise ID to that exercise's question and answer
 * sprites. The lookup has two steps: it takes the first array whose DefinitionID matches, then
 * scans that array's exercises for the first matching exerciseID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Sprites Helper", menuName = "ScriptableObjects/SpritesLoadHelper", order = 3)]
public class TestsSpritesLoadHelper : ScriptableObject
{
    public string SET;
    public List<SpriteArrayDefinition> spritesArrayDefintion;

    public SpritesDefinition GetSpriteDefinition(string definitionID, int exerciceID)
    {
        var arrayDefinition = spritesArrayDefintion.Find(e => e.DefinitionID == definitionID);
        // A miss at either step returns null instead of throwing, so callers must check the
        // result.
        if (arrayDefinition != null)
        {
            var exerice = GetExercice(arrayDefinition, exerciceID);
            if (exerice != null) return exerice;
        }

        return null;
    }

    private SpritesDefinition GetExercice(SpriteArrayDefinition arrDef, int exerciceID)
    {
        // If two exercises share an exerciseID, the earlier entry is returned.
        foreach (var exerice in arrDef.ExerciceDefinitions)
        {
            if (exerice.exerciseID == exerciceID) return exerice;
        }
        return null;
    }

}

[Serializable]
public class SpritesDefinition
{
    public string exercise;
    public int exerciseID;
    public Sprite[] answerSprites;
    public Sprite questionSprite;
}

[Serializable]
public class SpriteArrayDefinition
{
    public string DefinitionID;
    public SpritesDefinition[] ExerciceDefinitions;
}
