/*
 * Draws the jump distance bar as a 15-point LineRenderer from a start point to an end point. The
 * interior points follow a cubic Bezier whose second control point is pushed sideways by
 * curveStrength. Create must run first, because it caches the renderer, sets the fixed end z and
 * hides the line. Both SetStartEnd and SetStartEndPos rebuild every point, and SetAlphaPercent
 * changes only the colour.
 */
using UnityEngine;

public class ALMENIXJumpDistanceBar : MonoBehaviour
{
	public const float MinBottomPosY = 0.1F;
	private const float Alpha = 1.0F;

	private LineRenderer lineRenderer = null;
	private Color color = new Color(1.0F, 1.0F, 1.0F, Alpha);

	/// <summary>
	/// Index 0 is the start and index 14 is the end; indices 1 to 13 are computed.
	/// </summary>
	private Vector3[] arrVec3Pos = new Vector3[15];

	public void Create()
	{
		//Line Renderer
		this.lineRenderer = GetComponent<LineRenderer>();
		this.lineRenderer.positionCount = this.arrVec3Pos.Length;
		this.lineRenderer.endColor = this.lineRenderer.startColor = this.color;

		this.arrVec3Pos[0] = new Vector3(0.0F, 0.5F, -0.6F);
		this.arrVec3Pos[this.arrVec3Pos.Length-1] = new Vector3(0.0F, MinBottomPosY, -0.6F);

		SetAlphaPercent(0F);
	}

	public void SetStartEnd(float startPosX, float startPosY, float endPosX, float distance = 0F, float curveStrength = 0F)
	{
		this.arrVec3Pos[0].x = startPosX;
		this.arrVec3Pos[0].y = startPosY;
		this.arrVec3Pos[this.arrVec3Pos.Length-1].x = endPosX;
		this.arrVec3Pos[this.arrVec3Pos.Length-1].y = MinBottomPosY;

		if(distance > 0F)
		{
			// With a positive distance, the end is moved along the start-to-end direction to
			// exactly that length.
			this.arrVec3Pos[this.arrVec3Pos.Length-1] = this.arrVec3Pos[0] + (this.arrVec3Pos[this.arrVec3Pos.Length-1] - this.arrVec3Pos[0]).normalized * distance;
		}

		// The offset is perpendicular to the segment in the xy plane; a zero-length segment
		// normalises to zero, so the bar gets no bend.
		Vector3 vec3ControlPointOffset = Vector3.Cross(this.arrVec3Pos[0] - this.arrVec3Pos[this.arrVec3Pos.Length-1], Vector3.forward).normalized;

		for(int i=1; i<this.arrVec3Pos.Length-1; ++i)
		{
			// The Bezier parameter is i / 14 eased by easeInCirc, so the points bunch near the
			// start. The last two control points are both the end point.
			this.arrVec3Pos[i] = DMGlobalFunctions.CalculateCubicBezierPoint(LeanTween.easeInCirc(0F, 1F, i/(this.arrVec3Pos.Length-1F)), this.arrVec3Pos[0], this.arrVec3Pos[0] + vec3ControlPointOffset * curveStrength, this.arrVec3Pos[this.arrVec3Pos.Length-1], this.arrVec3Pos[this.arrVec3Pos.Length-1]);
		}

		this.lineRenderer.SetPositions(this.arrVec3Pos);
	}

	public void SetStartEndPos(Vector3 vec3StartPos, Vector3 vec3EndPos, float curveStrength)
	{
		this.arrVec3Pos[0] = vec3StartPos;
		this.arrVec3Pos[this.arrVec3Pos.Length-1] = vec3EndPos;

		Vector3 vec3ControlPointOffset = Vector3.Cross(this.arrVec3Pos[0] - this.arrVec3Pos[this.arrVec3Pos.Length-1], Vector3.forward).normalized;

		for(int i=1; i<this.arrVec3Pos.Length-1; ++i)
		{
			this.arrVec3Pos[i] = DMGlobalFunctions.CalculateCubicBezierPoint(LeanTween.easeInCirc(0F, 1F, i/(this.arrVec3Pos.Length-1F)), this.arrVec3Pos[0], this.arrVec3Pos[0] + vec3ControlPointOffset * curveStrength, this.arrVec3Pos[this.arrVec3Pos.Length-1], this.arrVec3Pos[this.arrVec3Pos.Length-1]);
		}

		this.lineRenderer.SetPositions(this.arrVec3Pos);
	}

	public void SetAlphaPercent(float percent)
	{
		// Alpha scales from 0 to the Alpha constant, and both ends get the same colour.
		this.color.a = percent * Alpha;
		this.lineRenderer.endColor = this.lineRenderer.startColor = this.color;
	}
}
