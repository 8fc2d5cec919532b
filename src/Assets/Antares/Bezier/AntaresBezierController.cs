/*
 * Builds a Bezier curve through the AntaresCurvePoint children of this object, in hierarchy order,
 * and shows it as gizmos and optional line renderers. RefreshCurve splits the points into chunks
 * of up to 30, samples a Bernstein-form Bezier per chunk and stores the samples, reversed, in
 * wayPoints for the drawing, length and line renderer methods. CreateSpiral, InvertCurve and the
 * add methods only edit child objects; the next RefreshCurve, run on every selected-gizmo pass,
 * picks the change up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[AddComponentMenu("Antares/Bezier Curve Core")]
[ExecuteInEditMode]
public class AntaresBezierController : MonoBehaviour
{

    #region VARIABLES
    public Vector3[] wayPoints;

    [HideInInspector]

    public bool hideGizmos;
    public Vector3[] points;
    public AntaresCurvePoint[] waypointsGiz;

    public bool spiralPropFoldout = false;


    public float spiralHeight = 5;
    public float radiusD = 2;
    public float radiusU = 4;
    public float oborots = 2.5f;
    public float pointCount = 30;
    public int curvedPontsCount = 100;
    public bool CW = true;
    #endregion

    private void OnDrawGizmosSelected()
    {
        // The flag is cleared for this pass and restored afterwards, so a selected curve draws
        // even when hidden.
        bool _hideGizmos = false;
        if (hideGizmos)
        {
            hideGizmos = false;
            _hideGizmos = true;
        }

        DrawGizmos();

        if (_hideGizmos)
            hideGizmos = true;
    }

    public Vector3 PointOnCurve(float position) { return Bezier.Beziercurve(points, position); }



    public void ResetCurveParameters()
    {
        spiralHeight = 5;
        radiusD = 2;
        radiusU = 4;
        oborots = 2.5f;
        pointCount = 30;
        curvedPontsCount = 100;
        RefreshLineRenderers();
    }
    public void ClearCurve()
    {
        AntaresCurvePoint[] temp = transform.GetComponentsInChildren<AntaresCurvePoint>();

        foreach (AntaresCurvePoint item in temp)
        {
            // DestroyImmediate is used whenever running in the editor, play mode included; builds
            // use the deferred Destroy.
            if (Application.isEditor) DestroyImmediate(item.gameObject);
            else Destroy(item.gameObject);
        }
    }
    public void InvertCurve()
    {
        Transform[] temp = transform.GetComponentsInChildren<Transform>();
        transform.DetachChildren();

        // Reattaching from last to first appends each transform after the previous one, reversing
        // the sibling order that RefreshCurve reads as curve order.
        for (int i = temp.Length - 1; i >= 0; i--)
        {
            temp[i].parent = transform;
        }
    }


    public void CreateSpiral()
    {
        ClearCurve();

        Vector3 startPos = transform.position;
        Transform[] temp = GetComponentsInChildren<Transform>();
        if (temp.Length > 0)
            startPos = temp[temp.Length - 1].position;

        if (pointCount <= 1)
        {
            return;
        }

        // Temporary pivot placed radiusD along +Z from startPos; points are swung around it by
        // being parented to it while it rotates.
        GameObject cylinderParent = new GameObject("goSpiralCenter");
        cylinderParent.transform.position = startPos + new Vector3(0, 0, radiusD);

        // Example with the defaults: 2.5 turns = 900°, stepAngle = 900 / 29 ≈ 31.03°, stepRadius =
        // 2 / 29 ≈ 0.069, stepHeight = 5 / 29 ≈ 0.172, so point 29 sits at 900°, radius 4, height
        // 5.
        float oborotsF = (oborots * 360);
        float stepAngle = oborotsF / (pointCount - 1);
        float deltaAngle = 0;
        float stepHeight = spiralHeight / (pointCount - 1);
        float stepRadius = (radiusU - radiusD) / (pointCount - 1);

        for (int i = 1; i <= pointCount; i++)
        {
            deltaAngle = stepAngle * i;
            // The new point sits radiusD + stepRadius·i behind the pivot on Z, moved along world
            // −Z while its rotation is still identity.
            GameObject go = AddCurvePoint(startPos);
            go.transform.Translate(0, 0, -stepRadius * i);
            go.transform.parent = cylinderParent.transform;

            float calcAngle = deltaAngle;
            if (!CW)
                calcAngle = -deltaAngle;

            // The pivot's rotation accumulates, but the point was placed in world space just
            // before parenting, so it swings by exactly stepAngle·i; CW = false reverses the turn.
            cylinderParent.transform.Rotate(0, calcAngle, 0);
            go.transform.parent = transform;

            // The pivot turns only about Y, so this self-space move lifts the point straight up.
            go.transform.Translate(0, stepHeight * i, 0);
        }
        if (Application.isEditor && !Application.isPlaying) DestroyImmediate(cylinderParent);
        else Destroy(cylinderParent);
    }

    public void AddCurvePointDuringRuntime(Vector3 position)
    {
        GameObject go = new GameObject("Point", new System.Type[] { typeof(AntaresAddon), typeof(AntaresCurvePoint) });
        go.transform.position = position;
        // Invert, append, invert again: the new point ends up first in sibling order rather than
        // last.
        InvertCurve();
        go.transform.parent = transform;
        InvertCurve();
    }
    protected GameObject AddCurvePoint(Vector3 position)
    {
        GameObject go = new GameObject("Point", new System.Type[] { typeof(AntaresAddon), typeof(AntaresCurvePoint) });
        go.transform.position = position;
        go.transform.parent = transform;
        return go;
    }

    public void RefreshCurve()
    {
        // A one-element array is the marker that makes Interpolation replace it instead of
        // appending to it.
        wayPoints = new Vector3[1];
        Component[] ways = gameObject.GetComponentsInChildren(typeof(AntaresCurvePoint));
        waypointsGiz = new AntaresCurvePoint[ways.Length];
        ways.CopyTo(waypointsGiz, 0);
        int wl = ways.Length;
        points = new Vector3[wl];

        float inc = 1.0f / curvedPontsCount;
        ArrayList holder = new ArrayList();
        int startValue = 0;
        // Example: 45 points give chunks 0–29 and 29–44, sharing point 29 where the two pieces
        // join.
        Over30(waypointsGiz, startValue, ref holder);

        ArrayList curveWorker = new ArrayList();
        startValue = 0;
        foreach (ArrayList waypointsArl in holder)
        {
            int piCount = waypointsArl.Count;
            Vector3[] waypoints = new Vector3[piCount];
            for (int i = 0; i < piCount; i++)
                waypoints[i] = (Vector3)waypointsArl[i];
            //calculate inc;
            float stepRatio = curvedPontsCount;
            // 30 points with curvedPontsCount 100 give 100 samples, 16 give (int)53.3 = 53; a
            // product below 30 gives 0, an infinite step and a single sample at t = 0.
            int nextArcPCount = (int)(piCount * (stepRatio / 30));
            float parameterStep = 1.0f / nextArcPCount;
            float parameter = 0;

            // t runs from 0 up to but not including 1, so t = 1 is never sampled.
            while (parameter < 1)
            {
                curveWorker.Add(Bezier.Beziercurve(waypoints, parameter));
                parameter += parameterStep;
            }
        }

        // wayPoints receives the samples reversed, so wayPoints[0] is the last sample of the last
        // chunk.
        Interpolation(ref wayPoints, curveWorker);

        FinishAndDraw();
        RefreshLineRenderers();
    }
    private void FinishAndDraw()
    {
        // Edit mode only; index 0 is left to the start icon drawn in DrawGizmos.
        if (Application.isPlaying) return;

        int way = wayPoints.Length;
        for (int i = 1; i < way; i++)
            Gizmos.DrawIcon(wayPoints[i], Curve.pathToGizmos + "WaypointHeading.tif");
    }
    /// <summary>
    /// Appends current to result in reverse; a one-element result is dropped. Example: result
    /// length 1, current 100 gives newLen 100, start 0, temp[0] = current[99] through temp[99] =
    /// current[0].
    /// </summary>
    void Interpolation(ref Vector3[] result, ArrayList current)
    {
        int count = current.Count;
        int reslen = result.Length;
        int newLen = reslen + current.Count;
        int start = reslen;
        if (reslen == 1)
        {
            newLen--;
            start = 0;
        }
        Vector3[] temp = new Vector3[newLen];
        if (reslen > 1) result.CopyTo(temp, 0);
        for (int i = start; i < newLen; i++)
        {
            temp[i] = (Vector3)current[count -= 1];
        }
        result = temp;
    }
    /// <summary>
    /// Adds up to 30 positions from index on as one chunk, then recurses. A full chunk leaves
    /// counter on its last index, which starts the next chunk, so neighbours share a point; a short
    /// chunk ends with counter = len and stops. An empty list still gives one empty chunk.
    /// </summary>
    void Over30(AntaresCurvePoint[] ways, int index, ref ArrayList holder)
    {
        ArrayList temp = new ArrayList();
        int len = ways.Length;
        int counter = 0;
        for (int i = 0; i < 30; i++)
        {
            counter = i + index;
            if (counter < len)
                temp.Add(ways[counter].transform.position);
            else
                break;
        }

        holder.Add(temp);

        if (counter < len)
            Over30(ways, counter, ref holder);
    }


    public void DrawGizmos()
    {
        if (hideGizmos) return;
        RefreshCurve();
        DrawWay();
        DrawLines(waypointsGiz);
        if (wayPoints.Length > 0)
        {
            // Because wayPoints is reversed, Start marks the last sample computed and End the
            // first.
            Gizmos.DrawIcon(wayPoints[0], Curve.pathToGizmos + "Start.tif");
            Gizmos.DrawIcon(wayPoints[wayPoints.Length - 1], Curve.pathToGizmos + "End.tif");
        }
    }
    /// <summary>
    /// Sums segment lengths of the samples from the last RefreshCurve; 0 with fewer than two.
    /// </summary>
    public float GetCurveLenght()
    {
        Vector3[] way = wayPoints;
        int len = way.Length - 1;
        float lenCur = 0;
        for (int i = 0; i < len; i++)
        {
            lenCur += Vector3.Distance(way[i], way[i + 1]);
        }
        return lenCur;
    }

    void DrawWay()
    {
        int way = wayPoints.Length;
        if (wayPoints.Length < 2) return;
        for (int i = 0; i < way; i++)
        {
            if (i == way - 1)
                break;

            Gizmos.color = Color.yellow;
            if (way > i + 1)
                Gizmos.DrawLine(wayPoints[i], wayPoints[i + 1]);
        }
    }
    void DrawLines(AntaresCurvePoint[] wp)
    {
        int _l = wp.Length - 1;
        for (int i = 0; i < _l; i++)
        {
            if (_l < 1)
                break;
            Gizmos.color = Color.cyan;
            Gizmos.DrawLine(wp[i].transform.position, wp[i + 1].transform.position);
        }
    }

    public LineRenderer lineRendererCurve;
    public LineRenderer lineRendererControl;

    public void SetLineRenderer(LineRenderer lr)
    {
        Component[] ways = gameObject.GetComponentsInChildren(typeof(AntaresCurvePoint));
        lr.SetVertexCount(ways.Length);
        lr.useWorldSpace = true;
        int i = 0;
        foreach (AntaresCurvePoint item in ways)
        {
            lr.SetPosition(i++, item.transform.position);
        }
    }
    public void SetLineRendererForCurve(LineRenderer lr)
    {
        int wayp = wayPoints.Length;
        lr.SetVertexCount(wayp);
        lr.useWorldSpace = true;
        for (int i = 0; i < wayp; i++)
        {
            lr.SetPosition(i, wayPoints[i]);
        }
    }
    public void RefreshLineRenderers()
    {
        if (lineRendererCurve != null)
            SetLineRendererForCurve(lineRendererCurve);

        if (lineRendererControl != null)
            SetLineRenderer(lineRendererControl);
    }

    void Start()
    {
        RefreshLineRenderers();
    }




    /// <summary>
    /// Evaluates B(t) = Σ C(n,i)·t^i·(1−t)^(n−i)·P_i for x and z; y comes from CalculateYaxis with
    /// the same steps.
    /// </summary>
    public class Bezier
    {
        public static Vector3 Beziercurve(Vector3[] points, float positionOnCurve)
        {
            int i = 0;
            int mult = 0;

            double tempValueX = 0;
            double t = positionOnCurve;
            // An empty array gives n = −1, skipping every loop and returning the origin; t = 0
            // returns P0 and t = 1 returns Pn.
            int n = points.Length - 1;
            double[] coordX = new double[n + 1];
            double[] coordZ = new double[n + 1];

            double x = 0;
            double z = 0;
            for (i = 0; i <= n; i++)
            {
                coordX[i] = points[i].x;
                coordZ[i] = points[i].z;
            }

            // Binomial coefficients are built incrementally, C(n,i+1) = C(n,i)·(n−i)/(i+1), exact
            // in integers; for n = 29, a full 30-point chunk, the largest product 77558760 × 15 ≈
            // 1.16e9 still fits in an int.
            mult = 1;

            for (i = 0; i <= n; i++)
            {
                if (i == 30) mult = 1;

                coordX[i] = coordX[i] * mult;
                coordZ[i] = coordZ[i] * mult;
                mult = (n - i) * mult / (i + 1);
            }

            tempValueX = 1;

            for (i = 0; i <= n; i++)
            {
                if (i == 30) tempValueX = 1;
                coordX[i] = coordX[i] * tempValueX;
                coordZ[i] = coordZ[i] * tempValueX;
                tempValueX = tempValueX * t;
            }

            // Multiplies term i by (1−t)^(n−i), walking down from n. Example n = 2, t = 0.5:
            // weights 1·0.25, 2·0.25, 1·0.25 give 0.25·P0 + 0.5·P1 + 0.25·P2.
            tempValueX = 1;

            for (i = n; i >= 0; i--)
            {
                if (i == 30) tempValueX = 1;
                coordX[i] = coordX[i] * tempValueX;
                coordZ[i] = coordZ[i] * tempValueX;
                tempValueX = tempValueX * (1.0 - t);

            }
            x = 0.0;
            z = 0.0;

            for (i = 0; i <= n; i++)
            {
                x = x + coordX[i];
                z = z + coordZ[i];
            }
            return new Vector3((float)x, CalculateYaxis(points, positionOnCurve), (float)z);
        }
        static float CalculateYaxis(Vector3[] points, float positionOnCurve)
        {
            int i = 0;
            int mult = 0;

            double tempValueX = 0;
            double t = positionOnCurve;
            int n = points.Length - 1;
            double[] coordY = new double[n + 1];

            double y = 0;
            for (i = 0; i <= n; i++)
                coordY[i] = points[i].y;

            mult = 1;

            for (i = 0; i <= n; i++)
            {
                if (i == 30) mult = 1;

                coordY[i] = coordY[i] * mult;
                mult = (n - i) * mult / (i + 1);
            }

            tempValueX = 1;

            for (i = 0; i <= n; i++)
            {
                if (i == 30) tempValueX = 1;
                coordY[i] = coordY[i] * tempValueX;
                tempValueX = tempValueX * t;
            }

            tempValueX = 1;

            for (i = n; i >= 0; i--)
            {
                if (i == 30) tempValueX = 1;
                coordY[i] = coordY[i] * tempValueX;
                tempValueX = tempValueX * (1.0 - t);

            }
            y = 0.0;

            for (i = 0; i <= n; i++)
            {
                y = y + coordY[i];
            }
            return (float)y;
        }
    }
}
