/*
 * Plots the movement, speed and acceleration tables of the sibling Kinematic component as curves
 * on LineRenderers. Draw first refreshes the Kinematic tables, then sizes the renderers, then
 * draws one curve or all of them, as lineToShow selects. Each curve goes through drawLine with its
 * own min, max and table getter.
 */
using UnityEngine;

[RequireComponent(typeof(Kinematic))]
public class Line : MonoBehaviour
{
    public LineRenderer MovementLine;
    public LineRenderer SpeedLine;
    public LineRenderer AccelerationLine;
    public LineType lineToShow = LineType.Movement;
    private Kinematic kin;
    /// <summary>
    /// Has the same shape as the Kinematic table getters, so one drawLine loop serves all three
    /// curves.
    /// </summary>
    private delegate float valueFetch(int index);
    [Space(15)]
    public float offsetY = 1f;
    public float offsetX = 1f;

    /// <summary>
    /// Call again after the Kinematic data changes, because the curves are only rebuilt here and in
    /// OnEnable.
    /// </summary>
    public void Draw()
    {
        kin.UpdateTables(DataUpdateType.Line);
        // All three renderers get the same count because drawAll draws every line and each loop
        // runs over its renderer's positionCount. The tables hold LinePoints + 1 samples, the
        // last a full turn after the first.
        SpeedLine.positionCount = MovementLine.positionCount = AccelerationLine.positionCount = kin.LinePoints + 1;
        switch (lineToShow)
        {
            case LineType.Movement:
                drawMovementLine();
                return;
            case LineType.Speed:
                drawSpeedLine();
                return;
            case LineType.Acceleration:
                drawAccelerationLine();
                return;
            case LineType.All:
                drawAll();
                return;
            default:
                drawMovementLine();
                return;
        }
    }
    private void drawAll()
    {
        drawAccelerationLine();
        drawMovementLine();
        drawSpeedLine();
    }
    private void drawSpeedLine()
    {
        drawLine(SpeedLine, kin.GetMinSpeed(), kin.GetMaxSpeed(), kin.GetSpeedTableValueAt);
    }
    private void drawMovementLine()
    {
        drawLine(MovementLine, kin.GetMinMovement(), kin.GetMaxMovement(), kin.GetMovementTableValueAt);
    }
    private void drawAccelerationLine()
    {
        drawLine(AccelerationLine, kin.GetMinAcceleration(), kin.GetMaxAcceleration(), kin.GetAccelerationTableValueAt);
    }

    private void drawLine(LineRenderer line, float min, float max, valueFetch getValueAt)
    {
        for (int i = 0; i < line.positionCount; i++)
        {
            // X spreads the samples evenly from 0 to offsetX. Y divides each value by (max +
            // |min|) / (offsetY / 2). For example, with min -2, max 2 and offsetY 1, the divisor
            // is 8, so a value of 2 is placed at y = 0.25.
            var position = new Vector3((i) / (line.positionCount - 1f) * offsetX, (getValueAt(i) / ((max + Mathf.Abs(min)) / (offsetY / 2))), 0);
            line.SetPosition(i, position);
        }
    }

    private void Awake()
    {
        // Awake runs before OnEnable, so kin is set before the first Draw.
        kin = GetComponent<Kinematic>();
    }
    private void OnEnable()
    {
        Draw();
    }
}
