/*
 * Static 2D geometry helpers: rotating a point by an angle in degrees, and testing whether a point
 * lies in a rectangle, circle or triangle.
 */
using UnityEngine;

/*--------------------------------------------------------------------------*/
public class clGeoFunctions
{
    //---
    public static void mRotate(float RotAng, float x, float y, ref float Nx, ref float Ny)
    {
        // Converts degrees to radians; with y pointing up, positive angles turn counter-clockwise,
        // e.g. (1, 0) rotated by 90 gives about (0, 1).
        RotAng = RotAng * 0.01745329215f;
        Nx = x * Mathf.Cos(RotAng) - y * Mathf.Sin(RotAng);
        Ny = y * Mathf.Cos(RotAng) + x * Mathf.Sin(RotAng);
    }

    //---
    public static void mRotate(float RotAng, float x, float y, float ox, float oy, ref float Nx, ref float Ny)
    {
        // Rotates about (ox, oy) by shifting that point to the origin and back: (2, 1) rotated
        // about (1, 1) by 90 gives (1, 2).
        mRotate(RotAng, x - ox, y - oy, ref Nx, ref Ny);
        Nx = Nx + ox; Ny = Ny + oy;
    }

    //---
    public static bool mPointInRect(Vector2 aPoint, Rect aRect)
    {
        // The comparisons are strict, so points on an edge count as outside.
        return ((aPoint.x > aRect.xMin && aPoint.x < aRect.xMax) && (aPoint.y > aRect.yMin && aPoint.y < aRect.yMax));
    }

    //---
    public static bool mPointInRect(float aPx, float aPy, float aX, float aY, float aWidth, float aHeight)
    {
        return ((aPx > aX && aPx < (aX + aWidth)) && (aPy > aY && aPy < (aY + aHeight)));
    }

    //---
    public static bool mPointInCircle(float aPointX, float aPointY, float aCenterX, float aCenterY, float aRadius)
    {
        float vx = aCenterX - aPointX;
        float vy = aCenterY - aPointY;
        // Comparing squared distances avoids a square root; a point exactly on the circle counts
        // as inside.
        return ((vx * vx) + (vy * vy) <= (aRadius * aRadius));
    }

    //---
    private static int mOrientation(float x1, float y1, float x2, float y2, float Px, float Py)
    {
        // The sign of the cross product of edge 1→2 and vector 1→P: +1 when P is left of the edge,
        // -1 when right, 0 when on its line.
        float lOrientation = ((x2 - x1) * (Py - y1)) - ((Px - x1) * (y2 - y1));
        if (lOrientation > 0) return 1;
        if (lOrientation < 0) return -1;
        return 0;
    }

    //---
    public static bool mPointInTriangle(float Px, float Py, float x1, float y1, float x2, float y2, float x3, float y3)
    {
        int lOrientation12 = mOrientation(x1, y1, x2, y2, Px, Py);
        int lOrientation23 = mOrientation(x2, y2, x3, y3, Px, Py);
        // If P lies on opposite sides of two edges, it is outside; e.g. for triangle
        // (0,0),(1,0),(0,1), P = (2,2) gives +1 and -1.
        if ((lOrientation12 * lOrientation23) == -1) return false;
        int lOrientation31 = mOrientation(x3, y3, x1, y1, Px, Py);
        // Only agreement of signs is tested, so either winding order works; P = (0.2, 0.2) in that
        // triangle gives +1 for all three edges.
        if (lOrientation12 == lOrientation31 || lOrientation31 == 0)
        {
            return true;
        }
        else
            if (lOrientation12 == 0) return (lOrientation23 * lOrientation31) >= 0;
        else
            if (lOrientation23 == 0) return (lOrientation12 * lOrientation31) >= 0;
        else
            return false;
    }
}
