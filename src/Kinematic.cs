/*
 * Builds tables covering one crank turn, kept in matching index order: time, crank angle in
 * radians, position, speed and acceleration. Awake creates the lists and fills them at line
 * resolution, so the getters and the Min/Max calls have data after it. UpdateTables clears and
 * refills every list from the current CrankRod lengths and speed. It gives 11 rows for the
 * spreadsheet, or LinePoints + 1 rows for the line.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Melmeria.Crankrod;

public class Kinematic : MonoBehaviour
{
    private const float DEG_PER_REVOLUTION = 360f;

    public CrankRod CrankRod;

    /// <summary>
    /// Steps in one turn for the line graph, whose curve has one point more. The spreadsheet
    /// always uses 10.
    /// </summary>
    public int LinePoints = 180;

    private float lambda;

    private List<float> time, theta, movementTable, speedTable, accelerationTable;

    public float GetTimeTableValueAt(int i)
    {
        return time[i];
    }

    public float GetThetaTableValueAt(int i)
    {
        return theta[i];
    }

    public float GetSpeedTableValueAt(int i)
    {
        return speedTable[i];
    }

    public float GetMovementTableValueAt(int i)
    {
        return movementTable[i];
    }

    public float GetAccelerationTableValueAt(int i)
    {
        return accelerationTable[i];
    }

    public float GetMinSpeed()
    {
        return speedTable.Min();
    }

    public float GetMaxSpeed()
    {
        return speedTable.Max();
    }

    public float GetMinMovement()
    {
        return movementTable.Min();
    }

    public float GetMaxMovement()
    {
        return movementTable.Max();
    }

    public float GetMinAcceleration()
    {
        return accelerationTable.Min();
    }

    public float GetMaxAcceleration()
    {
        return accelerationTable.Max();
    }

    public void UpdateTables(DataUpdateType type)
    {

        int k;

        if (type == DataUpdateType.SpreadSheet)
            k = 10;
        else
            k = LinePoints;

        time.Clear();
        theta.Clear();
        accelerationTable.Clear();
        movementTable.Clear();
        speedTable.Clear();

        // Ratio of rod length to crank length, for example 0.21 / 0.09 ≈ 2.33; the speed,
        // acceleration and movement formulas all use it.
        lambda = CrankRod.RodLength / CrankRod.CrankLength;

        float w = CrankRod.CrankRotationSpeed * Mathf.Deg2Rad;
        time.Add(0f);
        theta.Add(0);
        for (int i = 1; i <= k; i++)
        {
            // Each step is the time the crank takes to turn 360/k degrees. With k = 180 at 120
            // degrees per second, a step is 2/120 s, so row 180 is at 3 s and its theta is 2π.
            time.Add(time[i - 1] + (DEG_PER_REVOLUTION / k) / CrankRod.CrankRotationSpeed);
            theta.Add(w * time[i]);
        }

        // Row 0 holds zero speed and acceleration; the speed formula also gives 0 at theta 0,
        // since both sines vanish.
        speedTable.Add(0f);
        accelerationTable.Add(0f);
        movementTable.Add(CalculMovementAt(0));
        for (int i = 1; i <= k; i++)
        {
            speedTable.Add(CalculSpeedAt(i));
            accelerationTable.Add(CalculAccelerationAt(i));
            movementTable.Add(CalculMovementAt(i));
        }
        if (type == DataUpdateType.Line)
        {
            // The last row's theta is 2π, the same crank position as row 0, so its acceleration
            // gives the curve's first point a real value.
            accelerationTable[0] = accelerationTable.Last();
        }
    }

    private float CalculSpeedAt(int x)
    {
        if (x == 0)
            return 0f;
        // Lengths are multiplied by 1000, so results are in millimetres. The difference quotient
        // equals w, because theta grows linearly with time.
        float R = CrankRod.CrankLength * 1000;

        return -R * (theta[x] - theta[x - 1]) / (time[x] - time[x - 1]) * (Mathf.Sin(theta[x]) + 1 / (2 * lambda) * Mathf.Sin(2 * theta[x]));
    }
    private float CalculAccelerationAt(int x)
    {
        if (x == 0)
            return 0f;
        float R = CrankRod.CrankLength * 1000;
        // Acceleration is -R w squared (cos theta + cos 2theta / lambda), the derivative of the
        // speed, with w found the same way as for speed.
        return -R * Mathf.Pow(((theta[x] - theta[x - 1]) / (time[x] - time[x - 1])), 2f) * (Mathf.Cos(theta[x]) + 1 / lambda * Mathf.Cos(2 * theta[x]));
    }
    private float CalculMovementAt(int x)
    {
        float R = CrankRod.CrankLength * 1000;
        float L = CrankRod.RodLength * 1000;

        // At theta 0 this is R + L, for example 90 + 210 = 300 mm, which is the largest value the
        // formula reaches.
        return R * Mathf.Cos(theta[x]) + L - R / (4 * lambda) + R / (4 * lambda) * Mathf.Cos(2 * theta[x]);
    }

    void Awake()
    {
        time = new List<float>();
        theta = new List<float>();

        accelerationTable = new List<float>();
        movementTable = new List<float>();
        speedTable = new List<float>();
        UpdateTables(DataUpdateType.Line);
    }
}
