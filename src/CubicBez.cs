/*
 * Evaluates a cubic Bezier curve from a start point, an end point and two control points.
 * GizmoDraw uses Interp to trace the curve and Velocity to draw the tangent at t.
 */
using UnityEngine;

public static class CubicBez
{
    public static Vector3 Interp(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t)
    {
        float p = 1-t;
        return p*p*p*st + 3*p*p*t*ctrl1 + 3*p*t*t*ctrl2 + t*t*t* en;
    }

    public static Vector3 Velocity(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t)
    {
        // This is the expanded derivative of Interp. At t=0 it equals 3*(ctrl1-st), so the blue
        // arrow grows with the handle length.
        return (-3*st + 9 * ctrl1 - 9 * ctrl2 + 3* en)*t*t + (6*st - 12 * ctrl1 + 6 * ctrl2) * t -3*st + 3 * ctrl1;
    }

    public static void GizmoDraw(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t)
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(st, ctrl1);
        Gizmos.DrawLine(ctrl2, en);

        Gizmos.color = Color.white;
        Vector3 last = st;
        for (int i=1; i<=20; i++)
        {
            // u runs from 0.05 up to 1 in 20 equal steps, and each point is joined to the previous
            // one, starting from st.
            float u = (float)i/20;
            Vector3 ext = Interp(st, en, ctrl1, ctrl2, u);
            Gizmos.DrawLine(ext, last);
            last = ext;
        }

        Gizmos.color = Color.blue;
        Vector3 arrow = Interp(st, en, ctrl1, ctrl2, t);
        Gizmos.DrawLine(arrow, arrow+Velocity(st, en, ctrl1, ctrl2, t));
    }
}
