// The scene manager builds the slope from the pattern definitions.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class PatternTests
{
    /// <summary>
    /// Looks up the display name of a pattern element in the definition table of its type; any type
    /// other than hazard, enemy or item is read from the prop table.
    /// </summary>
    static string Name(clPatternBase.stElementEntry aElement)
    {
        switch (aElement.pType)
        {
            case clGameDefs.cGAME_ELEMENT_HAZARD: return clHazardDefs.cTYPES_DEF[aElement.pID].pName;
            case clGameDefs.cGAME_ELEMENT_ENEMY: return clEnemyDefs.cTYPES_DEF[aElement.pID].pName;
            case clGameDefs.cGAME_ELEMENT_ITEM: return clItemDefs.cTYPES_DEF[aElement.pID].pName;
            default: return clPropDefs.cTYPES_DEF[aElement.pID].pName;
        }
    }

    [Fact]
    public void BuildingSpawnsEachPatternInStepWithTheMetersEasyThenMediumThenHard()
    {
        Game.BootPastTutorial();
        clGameRefs.pSceneManager.pScript.mModeBuilding();
        Game.Tap("Play");
        // only the patterns place elements in this run: the dispenser never runs
        GameWait.Until(() => Game.Find("Dispenser") != null);
        Game.Find("Dispenser").GetComponent<clDispenser>().enabled = false;

        // each element taken from the pool: its name, x and the meters when it came
        List<KeyValuePair<string, Vector2>> lSpawned = new List<KeyValuePair<string, Vector2>>();
        // Holds each element's z on the previous frame, with negative infinity while it is
        // inactive, so a spawn shows up as a jump rather than as a position.
        Dictionary<GameObject, float> lLastZ = new Dictionary<GameObject, float>();
        Transform lPlayfield = Game.Find("Playfield").transform;
        for (int f = 0; f < 450; f++)
        {
            // Frame 0 only records where elements already are, so objects present before sampling
            // are not counted.
            if (f > 0) Player.Frame();
            foreach (Transform lFolder in lPlayfield)
            {
                foreach (Transform lElement in lFolder)
                {
                    GameObject g = lElement.gameObject;
                    float lZ = g.activeSelf ? lElement.position.z : float.NegativeInfinity;
                    // An element counts as spawned when it is beyond z 60 and is either new to the
                    // dictionary or more than 5 above its last z: one reused from inactive to z 70
                    // counts, while one scrolling from 70 to 69.3 does not.
                    if (f > 0 && lZ > 60 && (!lLastZ.ContainsKey(g) || lZ > lLastZ[g] + 5))
                    {
                        lSpawned.Add(new KeyValuePair<string, Vector2>(g.name, new Vector2(lElement.position.x, clGameData.pProperties.pMeters)));
                    }
                    lLastZ[g] = lZ;
                }
            }
        }

        // The pattern definitions sit in a private instance field of the pattern manager and are
        // read by reflection, so renaming that field breaks this test.
        clPatternDefs lDefs = (clPatternDefs)typeof(clPatternManager)
            .GetField("pPatternDefs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(clGameRefs.pPatternManager);
        int lAt = 0;
        for (int d = clPatternBase.cPATTERN_DIFF_EASY; d <= clPatternBase.cPATTERN_DIFF_HARD; d++)
        {
            // the next pattern is one of this difficulty's, element by element (the medium one's
            // hazard at x 0 ends the run early in the hard one)
            Assert.True(lAt < lSpawned.Count, "pattern " + (d + 1) + " did not start");
            List<clPatternBase.stElementEntry> lPattern = lDefs.pNormal[d].pPattern
                .Select(p => p.pElement).FirstOrDefault(p => Name(p[0]) == lSpawned[lAt].Key && Mathf.Abs(p[0].pPosition.pX - lSpawned[lAt].Value.x) < 0.1f);
            Assert.NotNull(lPattern);
            for (int i = 0; i < lPattern.Count && (d < clPatternBase.cPATTERN_DIFF_HARD || i < 2); i++, lAt++)
            {
                Assert.Equal(Name(lPattern[i]), lSpawned[lAt].Key);
                Assert.InRange(lSpawned[lAt].Value.x, lPattern[i].pPosition.pX - 0.1f, lPattern[i].pPosition.pX + 0.1f);
                // The meters at spawn must fall between the element's z and 1.4 beyond it, so a
                // pattern's z positions are read here as meters.
                Assert.InRange(lSpawned[lAt].Value.y, lPattern[i].pPosition.pZ, lPattern[i].pPosition.pZ + 1.4f);
            }
        }
        Game.NoErrors();
    }
}
