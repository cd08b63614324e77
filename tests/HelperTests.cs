/*
 * Checks the static helpers in clAuxFunctions and clGeoFunctions against fixed inputs. They cover
 * number formatting and digit counts, word boxing, signed angles, the time left to midnight,
 * point-in-shape tests, rotation and shuffling. Only the midnight test depends on the running
 * clock, so it alone resets the Player first.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class HelperTests
{
    [Fact]
    public void NumbersAreGroupedPaddedToTheirDigitCountAndCounted()
    {
        Assert.Equal("1,234,567", clAuxFunctions.mFormatValue(1234567));
        // A digit count pads with zeros before grouping, so 1234 at 7 digits becomes 0001234 and
        // then 0,001,234. A count below the number's own length leaves the number whole.
        Assert.Equal("0,001,234", clAuxFunctions.mFormatValue(1234, 7));
        Assert.Equal("1,234,567", clAuxFunctions.mFormatValue(1234567, 6));
        Assert.Equal("007", clAuxFunctions.mFormatValue(7, 3));
        Assert.Equal("12345", clAuxFunctions.mFormatValue(12345, 8));

        Assert.Equal(new[] { 1, 1, 2, 5, 6, 7, 10, 1 },
            new[] { 0, 9, 10, 99999, 100000, 9999999, int.MaxValue, -500 }.Select(clAuxFunctions.mGetNumberCount));
    }

    [Fact]
    public void TextIsBoxedAfterTheSpaceThatReachesTheWidth()
    {
        string lText = "the quick brown fox jumps\nover unbreakablewords";

        // A line breaks after the space that brings it to 10 characters, as in "the quick ". Words
        // longer than the width are left unbroken.
        Assert.Equal("the quick \nbrown fox \njumps\nover unbreakablewords\n", clAuxFunctions.mBoxStringAtCharCount(10, lText));
        Assert.Equal("the quick \nbrown fox \njumpsover unbreakablewords", clAuxFunctions.mBoxStringAtCharCountNoReturnAtTheEnd(10, lText));
    }

    [Fact]
    public void AnglesAreSignedAndWrapped()
    {
        Assert.Equal(90f, clAuxFunctions.mAngleSigned(Vector3.forward, Vector3.right, Vector3.up), 3);
        Assert.Equal(-90f, clAuxFunctions.mAngleSigned(Vector3.right, Vector3.forward, Vector3.up), 3);
        // Yaws of 170 and -170 are 20 degrees apart across the wrap, not 340.
        Assert.Equal(20f, clAuxFunctions.mGetSignedAngleOn2DPlane(Quaternion.Euler(0, 170, 0), Quaternion.Euler(0, -170, 0)), 3);
        // The tolerance is strict: a difference of 0.4 is within 0.5, but exactly 0.5 is not.
        Assert.True(clAuxFunctions.mIsApproximately(1f, 1.4f, 0.5f));
        Assert.False(clAuxFunctions.mIsApproximately(1f, 1.5f, 0.5f));
    }

    [Fact]
    public void TheTimeToMidnightCountsTheRunningClockAndIsZeroOnceTheDayHasTurned()
    {
        Player.Reset();
        // 120 frames put 2 s on the running clock.
        Player.Frames(120);

        // From 22:30:00 there are 90 minutes to midnight, less the 2 s already run, giving
        // 1:29:58. Passing 2 as the second argument cancels those seconds. At 23:59:59 the 2 s
        // carry past midnight, so the result is zero.
        Assert.Equal(new TimeSpan(1, 29, 58), clAuxFunctions.mAvaliateTime24h(new DateTime(2024, 3, 5, 22, 30, 0), 0));
        Assert.Equal(new TimeSpan(1, 30, 0), clAuxFunctions.mAvaliateTime24h(new DateTime(2024, 3, 5, 22, 30, 0), 2));
        Assert.Equal(TimeSpan.Zero, clAuxFunctions.mAvaliateTime24h(new DateTime(2024, 3, 5, 23, 59, 59), 0));
    }

    [Fact]
    public void PointsAreInsideRectsOffTheEdgeCirclesOnTheEdgeAndTrianglesOfEitherWinding()
    {
        Rect lRect = new Rect(0, 0, 10, 5);
        Assert.True(clGeoFunctions.mPointInRect(new Vector2(5, 2), lRect));
        // The right and top edges count as outside, and the coordinate form also excludes the left
        // edge at x = 0.
        Assert.False(clGeoFunctions.mPointInRect(new Vector2(10, 2), lRect));
        Assert.False(clGeoFunctions.mPointInRect(new Vector2(5, 5), lRect));
        Assert.True(clGeoFunctions.mPointInRect(5, 2, 0, 0, 10, 5));
        Assert.False(clGeoFunctions.mPointInRect(0, 2, 0, 0, 10, 5));

        // (3, 4) is exactly 5 from the centre, on the edge, and counts as inside.
        Assert.True(clGeoFunctions.mPointInCircle(3, 4, 0, 0, 5));
        Assert.False(clGeoFunctions.mPointInCircle(3, 4.1f, 0, 0, 5));

        Assert.True(clGeoFunctions.mPointInTriangle(1, 1, 0, 0, 4, 0, 0, 4));
        Assert.True(clGeoFunctions.mPointInTriangle(1, 1, 0, 0, 0, 4, 4, 0));
        // A point on an edge counts as inside. For (3, 3), 3 + 3 > 4, so it lies past the long
        // edge.
        Assert.True(clGeoFunctions.mPointInTriangle(2, 0, 0, 0, 4, 0, 0, 4));
        Assert.False(clGeoFunctions.mPointInTriangle(3, 3, 0, 0, 4, 0, 0, 4));
        Assert.False(clGeoFunctions.mPointInTriangle(-1, 1, 0, 0, 0, 4, 4, 0));
    }

    [Fact]
    public void PointsRotateCounterclockwiseAboutTheOriginOrAGivenCentre()
    {
        float lX = 0, lY = 0;
        clGeoFunctions.mRotate(90, 1, 0, ref lX, ref lY);
        Assert.Equal(0f, lX, 4);
        Assert.Equal(1f, lY, 4);
        // Rotating (2, 1) by 90 degrees about (1, 1) turns the offset (1, 0) into (0, 1), giving
        // (1, 2).
        clGeoFunctions.mRotate(90, 2, 1, 1, 1, ref lX, ref lY);
        Assert.Equal(1f, lX, 4);
        Assert.Equal(2f, lY, 4);
    }

    [Fact]
    public void AShuffleReordersTheSameElements()
    {
        int[] lCards = Enumerable.Range(0, 52).ToArray();

        clAuxFunctions.mShuffle(lCards);

        // A 52-card shuffle that leaves every card in place is vanishingly unlikely, so an
        // unchanged order is treated as no shuffle.
        Assert.NotEqual(Enumerable.Range(0, 52), lCards);
        Assert.Equal(Enumerable.Range(0, 52), lCards.OrderBy(c => c));
    }
}
