/*
 * Reads the crank-rod model BM, works out the crank and rod geometry and the piston's velocity and
 * acceleration, and writes both the symbolic formulas and their current numbers into TextMeshPro
 * labels. compute fills the private fields from BM. updateData calls it first and then builds each
 * label's rich-text string from those fields, so every label shows values from the same frame.
 * Start and Update both call updateData, so every string is rebuilt once per frame.
 */
using UnityEngine;
using TMPro;
using Melmeria.Crankrod;

public class Equations : MonoBehaviour
{
    public CrankRod BM;

    public TextMeshPro BaseVariableDeclaration;
    public TextMeshPro Equation_AH, DynamicEquation_AH;
    public TextMeshPro Equation_CosBeta, DynamicEquation_CosBeta;
    public TextMeshPro Equation_Xb, DynamicEquation_Xb;
    public TextMeshPro Intro, Equation_VitessePiston, DynamicEquation_VitessePiston;
    public TextMeshPro Equation_AccelerationPiston, DynamicEquation_AccelerationPiston;

    float _alpha, _theta, _beta, _lambda, _r, _l;
    float _ah, _xb, _rotSpeedRad, _vp, _yp;

    private string thetaColored = "<color=red>\u03b8</color>";
    private string betaColored = "<color=blue>\u03b2</color>";
    private string lambdaColored = "<color=yellow>\u03bb</color>";

    void compute()
    {
        // Lengths from BM are multiplied by 1000, the scale at which the labels attach mm/s and
        // mm/s² units. A CrankLength of 0 makes _lambda an infinite or NaN float rather than
        // throwing.
        _l = BM.RodLength * 1000;
        _r = BM.CrankLength * 1000;
        _lambda = _l / _r;
        // CrankRotationSpeed is read as degrees and converted to radians for the velocity and
        // acceleration formulas.
        _rotSpeedRad = BM.CrankRotationSpeed * Mathf.Deg2Rad;


        _theta = BM.CrankAngle * Mathf.Deg2Rad;

        // Angles past π are mirrored to 2π − θ, so 270° (4.712 rad) becomes 1.571 rad. For
        // CrankAngle up to 360° the formulas below then only see θ in [0, π].
        if(_theta > Mathf.PI)
        {
            _theta = Mathf.PI - (_theta - Mathf.PI);
        }

        // Acos takes 1 - R²/(4L²)(1 - cos 2θ); with R = 50 and L = 200 at θ = 90 degrees that is 1 -
        // 0.015625*2 = 0.96875.
        _alpha = Mathf.Abs(Mathf.PI - _theta - Mathf.Acos(1- (_r * _r / (4*_l*_l)) * (1 - Mathf.Cos(2 * _theta))));
        // β is what remains of the triangle's π after θ and α.
        _beta = Mathf.PI - (_theta + _alpha);

        // _ah is the crank pin's height off the axis; _xb is the piston position as the sum of the
        // crank and rod projections on x.
        _ah = _r * Mathf.Sin(_theta);
        _xb = _r * Mathf.Cos(_theta) + _l*Mathf.Cos(_beta);

        // At θ = 90°, sin 2θ is 0, so with R = 50 the velocity reduces to −50·ω. The 1/(2λ) term
        // only matters away from 0°, 90° and 180°.
        _vp = -_r * _rotSpeedRad * (Mathf.Sin(_theta) + 1 / (2 * _lambda) * Mathf.Sin(2*_theta));
        // At θ = 90° with λ = 4, cos θ = 0 and cos 2θ = −1, giving −R·ω²·(−0.25) = 12.5·ω² for R =
        // 50.
        _yp = -_r * Mathf.Pow(_rotSpeedRad,2) * (Mathf.Cos(_theta) + (1/_lambda) * Mathf.Cos(2*_theta));
    }


    /// <summary>
    /// Builds a TextMeshPro fraction: sup is raised and underlined, the negative space pulls sub
    /// back under it, and sub is lowered. Each caller tunes space to the width of its numerator.
    /// </summary>
    string stringFrac(string sup, string sub, string space)
    {
        return "<voffset=0.015><u>"+sup+"</u><space="+space+"m><voffset=-0.015>"+sub+"</voffset></voffset>";
    }
    string stringSpace(float size)
    {
        return "<space=" + size + "m>";
    }
    /// <summary>
    /// Prints the dot first, then steps back with a negative space so s lands under it, which is
    /// how a time derivative is drawn in the labels.
    /// </summary>
    string addDot(string s)
    {
        return "<space=0.08m><voffset=0.005>\u02d9<space=-0.013m><voffset=0>" + s + "</voffset></voffset>";
    }

    void updateData()
    {
        // compute must run first because every label below reads the fields it fills.
        compute();
        BaseVariableDeclaration.text = "R = ||OA|| = "+_r+ "     " + lambdaColored + " = "+stringFrac("L","R","-0.02")+"  = "+_lambda.ToString("f2")+"\nL = ||AB|| = "+_l.ToString("f2");

        Equation_AH.text = "||AH|| = R sin(" + thetaColored + ") = L sin(" + betaColored + ")";
        DynamicEquation_AH.text = "||AH|| =  "+ _ah.ToString("f2");

        Equation_CosBeta.text = "cos(" + betaColored+") = <size=+0.04>V</size>1 - sin²("+ betaColored+ ") \n" +
                                "= 1 - "+ stringFrac(" R² ","2L²","-0.05")+" . sin²("+thetaColored+")\n"+
                                "= 1 - "+ stringFrac(" R² ", "4L²","-0.05")+"(1-cos(2"+thetaColored+")";

        // Numeric counterpart of the formula above, with two decimals. The closing value is cos β
        // from compute, not re-evaluated from the displayed expression.
        DynamicEquation_CosBeta.text = "cos(" + betaColored + ") = <size=+0.04>V</size>1 - sin²(" + _beta.ToString("f2") + ") \n" +
                                "= 1 - "+ stringFrac((_r*_r).ToString("f2"), " " + (2*Mathf.Pow(_l, 2)).ToString("f2") +" ","-0.15")+". sin²("+ _theta.ToString("f2") +")\n" +
                                "= 1 - "+ stringFrac("  " + (_r * _r).ToString("f2") + "  ", (4 * Mathf.Pow(_l, 2)).ToString("f2"),"-0.17")+"(1-cos("+(2*_theta).ToString("f2")+")) = "
                                +Mathf.Cos(_beta).ToString("f2");

        Equation_Xb.text = "OB.x = R . cos("+thetaColored+") + L . cos("+betaColored+") \n" +
                                "         = R . cos(" + thetaColored + ") + L - "+stringFrac(" R  ","4"+lambdaColored,"-0.05")+"  + " + stringFrac(" R  ", "4" + lambdaColored,"-0.05") + "  cos(2" + thetaColored + ")";

        DynamicEquation_Xb.text = "OB.x = " + _r + " . cos(" + _theta.ToString("f2") + ") + " + _l + " . cos(" + _beta + ") \n" +
                                "         = "+_r+" . cos("+_theta.ToString("f2")+") + "+_l+" - "+ stringFrac("    "+_r+"    ",(4*_l).ToString("f2"),"-0.11")+"\n" +
                                "            + "+ stringFrac("    "+_r+"    ",(4*_l).ToString("f2"),"-0.11")+"  cos("+(2*_theta).ToString("f2")+")\n" +
                                "         = "+_xb.ToString("f2");

        Intro.text = addDot("θ")+" = We = cte = "+ _rotSpeedRad.ToString("f2")+"/s";
        Equation_VitessePiston.text = "Vp = " + addDot("Xb") +" = -R"+ addDot("θ") + "(sin(" + thetaColored + ") + " + stringFrac(" 1  ", "2" + lambdaColored,"-0.05") + " sin(2" + thetaColored + "))";
        DynamicEquation_VitessePiston.text = "Vp = "+(- _r).ToString("f2")+ " x "+ _rotSpeedRad.ToString("f2") + "(sin(" + _theta.ToString("f2") + ") + " + stringFrac(" 1  ", "2" + lambdaColored, "-0.05") +
                                             " sin(" + (2*_theta).ToString("f2") + ")) \n"+
                                             "     = " + _vp.ToString("f2")+" mm/s";

        // The double dot over Xb uses the same raised-mark and negative-space placement as addDot.
        Equation_AccelerationPiston.text = "Yp = <voffset=0.005>¨<space=-0.018m><voffset=-0>Xb</voffset></voffset> = -R" + addDot("θ") + "²(cos(" + thetaColored + ") + " + stringFrac(" 1 ", lambdaColored,"-0.03") + " cos(2" + thetaColored + "))";
        DynamicEquation_AccelerationPiston.text = "Yp = "+ (-_r) + " x " + _rotSpeedRad.ToString("f2") + "²(cos(" + _theta.ToString("f2") + ") + " + stringFrac("  1  ", _lambda.ToString("f2"), "-0.065") + "cos(" + (2*_theta).ToString("f2") + "))" +
                                                "\n     = "+ _yp.ToString("f2")+" mm/s²";
    }

    void Start()
    {
        updateData();
    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilding every label each frame keeps them in step with BM's crank angle as it turns.
        updateData();
    }
}
