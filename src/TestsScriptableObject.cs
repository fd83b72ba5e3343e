/*
 * Asset types for test questions; TestsScriptableObject finds a test by its string ID and indexes
 * into its definitions.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

using System.Collections.Generic;


[Serializable]
public class TestDefinition
{
    public string testName;
    public TestItem[] testsItems;
}

public class TestItem
{
    public int testID;
    public string question;
    public string[] answers;
}
[Serializable]
public class TestContainer
{
    public TestDefinition[] _array;
}


[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/SpawnManagerScriptableObject", order = 1)]
public class TestsScriptableObject : ScriptableObject
{
    public List<VisualTest> tests = new();

    public VisualTestDefinition GetTest(string testID, int testIndex)
    {
        // Find returns null for an unknown ID, so the member access then throws; a testIndex
        // outside the array also throws.
        return tests.Find(e => e.ID == testID).testsDefinitions[testIndex];
    }

    public int CurrentCapTestsCount(string testID)
    {
        // Number of definitions for the ID, found with the same lookup as GetTest.
        return tests.Find(e => e.ID == testID).testsDefinitions.Length;
    }
}

[Serializable]
public class VisualTest
{
    public string ID;
    public VisualTestDefinition[] testsDefinitions;
}

[Serializable]
public class VisualTestDefinition
{
    public int testID;
    public string question;
    public string[] answers;
}
