/*
 * Evaluates a quadratic Bezier curve with a single control point. GizmoDraw samples Interp for the
 * outline and draws Velocity as the tangent at t.
 */
using UnityEngine;

public static class QuadBez
{
    public static Vector3 Interp(Vector3 st, Vector3 en, Vector3 ctrl, float t)
    {
        float p = 1-t;
        return p*p*st + 2*p*t*ctrl + t*t* en;
    }

    public static Vector3 Velocity(Vector3 st, Vector3 en, Vector3 ctrl, float t)
    {
        // This is the expanded form of 2(1-t)(ctrl-st)+2t(en-ctrl). At t=0 it gives 2*(ctrl-st),
        // and at t=1 it gives 2*(en-ctrl).
        return (2*st - 4*ctrl + 2*en)*t + 2*ctrl - 2*st;
    }

    public static void GizmoDraw(Vector3 st, Vector3 en, Vector3 ctrl, float t)
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(st, ctrl);
        Gizmos.DrawLine(ctrl, en);

        Gizmos.color = Color.white;
        Vector3 last = st;
        for (int i=1; i<=20; i++)
        {
            float u = (float)i/20;
            Vector3 ext = Interp(st, en, ctrl, u);
            Gizmos.DrawLine(ext, last);
            last = ext;
        }

        Gizmos.color = Color.blue;
        Vector3 arrow = Interp(st, en, ctrl, t);
        // The blue segment's length equals the speed at t; it is not a unit direction.
        Gizmos.DrawLine(arrow, arrow+Velocity(st, en, ctrl, t));
    }
}
