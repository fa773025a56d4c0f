/*
 * Evaluates quadratic and cubic Bezier curves and their derivatives as static helpers, which the
 * two curve classes build on. RandomCurve makes a cubic curve between two points whose inner
 * control points are pushed sideways by one shared random amount, and samples it into an array of
 * points. BezierCurve is a component that holds four control points in local space and converts
 * the points and velocity it samples into world space through its transform.
 */
using UnityEngine;

public static class Bezier
{
    /// <summary>
    /// 获取该贝塞尔二阶曲线上t时候的方向
    /// </summary>
    public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        // Derivative of the quadratic curve, 2(1-t)(p1-p0) + 2t(p2-p1). Unlike the cubic versions,
        // t is not clamped here; at t=0 the result is 2(p1-p0).
        return 2f * (1f - t) * (p1 - p0) + 2f * t * (p2 - p1);
    }

    public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        // De Casteljau form: it lerps along both legs, then lerps between those two results.
        // Vector3.Lerp clamps t to [0,1].
        return Vector3.Lerp(Vector3.Lerp(p0, p1, t), Vector3.Lerp(p1, p2, t), t);
    }

    public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        // Clamping makes any t outside [0,1] return an endpoint.
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;
        // Bernstein weights (1-t)^3, 3(1-t)^2 t, 3(1-t)t^2 and t^3; at t=0.5 they are 1/8, 3/8,
        // 3/8 and 1/8.
        return oneMinusT * oneMinusT * oneMinusT * p0 + 3f * oneMinusT * oneMinusT * t * p1 + 3f * oneMinusT * t * t * p2 + t * t * t * p3;
    }

    public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;
        // Cubic derivative. At t=0 it is 3(p1-p0) and at t=1 it is 3(p3-p2), so the control points
        // set the tangents at the ends.
        return 3f * oneMinusT * oneMinusT * (p1 - p0) + 6f * oneMinusT * t * (p2 - p1) + 3f * t * t * (p3 - p2);
    }

   
}

public class RandomCurve
{
    public Vector3 Start;
    public Vector3 End;
    public Vector3 Param1;
    public Vector3 Param2;

    public Vector3 GetPoint(float t)
    {
        return Bezier.GetPoint(Start, Param1, Param2, End, t);
    }

    public Vector3[] GetPath(int pointAmount)
    {
        if (pointAmount < 3)
        {
            // Only logs the error; execution continues with the given amount.
            Debug.LogError("Amount should >=3, current is " + pointAmount);
        }

        float[] param = new float[pointAmount];
        // Parameters step by 1/pointAmount and the last one is then forced to 1. For 4 points the
        // values are 0, 0.25, 0.5, 1.
        float scale = 1.0f / pointAmount;
        for (int i = 0; i < param.Length; i++)
        {
            param[i] = i * scale;
        }
        param[pointAmount - 1] = 1.0f;//Ensure it is end

        Vector3[] result = new Vector3[pointAmount];
        for (int i = 0; i < pointAmount; i++)
        {
            result[i] = GetPoint(param[i]);
        }

        return result;
    }

    public static RandomCurve CreateCurve(Vector3 start,Vector3 end,float amplitude)
    {
        var disPos = end - start;
        // Rotates the chord 90 degrees in the XY plane, (x,y) to (-y,x), and ignores z. When start
        // equals end, normalized yields the zero vector, so there is no offset.
        var perpendicular =new Vector3(-disPos.y ,disPos.x ,0).normalized; 
        var randomValue = Random.Range(-amplitude,amplitude);
        // Control points sit at one third and two thirds of the chord. Both are shifted by the
        // same random value, so the curve bows to one side by up to about amplitude.
        var param1 = disPos*1.0f/3.0f +start + perpendicular* randomValue ;
        var param2 = disPos*2.0f/3.0f +start + perpendicular* randomValue ;
        
        var result = new RandomCurve();
        result.Start = start;
        result.End = end;
        result.Param1 = param1;
        result.Param2 = param2;
        return result;
    }
}

public class BezierCurve : MonoBehaviour {

    public Vector3[] points;

    public BezierCurve (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3) {
        this.points = new Vector3[4] { p0, p1, p2, p3 };
    }

    public Vector3 GetDirection(float t)
    {
        return GetVelocity(t).normalized;
    }

	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor. It places the four
	/// control points on the local x axis.
	/// </summary>
	public void Reset () {
		points = new Vector3[] {
			new Vector3(1f, 0f, 0f),
			new Vector3(2f, 0f, 0f),
			new Vector3(3f, 0f, 0f),
			new Vector3(4f, 0f, 0f)
		};
	}
	
	public Vector3 GetPoint (float t) {
		// Control points are in local space, and TransformPoint maps the result to world space.
		return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], points[3], t));
	}

	public Vector3 GetVelocity (float t) {        
		// Subtracting transform.position removes the translation, so the derivative is treated as
		// a direction with only rotation and scale applied.
		return transform.TransformPoint(
			Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) - transform.position;
	}
}
