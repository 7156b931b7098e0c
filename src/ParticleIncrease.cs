/*
 * Scales one particle system with a score. Each entry in ownParticleIncreaseType chooses a
 * property to set, and floatValue or intValue supply the per-point rate, plus two rates where a
 * min and max are set. Optimize instead shrinks the system to a single particle and marks it so
 * later calls are ignored.
 */
using UnityEngine;

public class ParticleIncrease : MonoBehaviour
{
    public ParticleSystem ownParticleSystem;
    public ParticleIncreaseType[] ownParticleIncreaseType;
    public int startValue;
    public float[] floatValue;
    public int[] intValue;
    public bool isOptimized;




    public void Optimize()
    {
        // The first call reduces the particle system and sets the flag; later calls change nothing.
        if (isOptimized)
        {
            return;
        }
        isOptimized = true;


        // The main and emission modules are structs, but in Unity assigning through them writes
        // straight to the particle system.
        var main = ownParticleSystem.main;
        var emt = ownParticleSystem.emission;


        main.maxParticles = 1;
        // The rate is lowered only if it was a positive constant; a rate of zero is left at zero.
        if (emt.rateOverTime.constant > 0f)
        {
            emt.rateOverTime = 1;
        }
    }


    public void Increase(int _score)
    {
        var main = ownParticleSystem.main;
        var emt = ownParticleSystem.emission;
        // The start size curve is read once before the loop, so StartSize and StartSizeMinMax
        // entries change the same copy.
        ParticleSystem.MinMaxCurve Curve = main.startSize;


        for (int i = 0; i < ownParticleIncreaseType.Length; i++)
        {
            switch (ownParticleIncreaseType[i])
            {
                case ParticleIncreaseType.eNone:
                    // This ends the whole method, so any entries after eNone in the array are
                    // skipped.
                    return;

                #region RateOverTime
                case ParticleIncreaseType.eRateOverTime:

                    // With startValue 4, a rate of 2.5 and score 10 this gives 5 + 25 = 30; the
                    // result is clamped to between 0 and 200.
                    emt.rateOverTime = Mathf.Clamp((1 + startValue) + (_score * floatValue[0]), 0, 200);

                    break;
                #endregion

                #region MaxParticles
                case ParticleIncreaseType.eMaxParticles:

                    // intValue takes priority over floatValue. If both are empty, maxParticles is
                    // left as it was. For example, score 10 with intValue[0] = 3 gives 31.
                    if (intValue.Length != 0)
                    {
                        main.maxParticles = 1 + (_score * intValue[0]);
                    }
                    else if (floatValue.Length != 0)
                    {
                        main.maxParticles = 1 + Mathf.RoundToInt(_score * floatValue[0]);
                    }

                    break;
                #endregion

                #region StartLifeTime
                case ParticleIncreaseType.eStartLifeTime:

                    // Lifetime becomes a random value between two constants, so floatValue needs
                    // at least two entries.
                    main.startLifetime = new ParticleSystem.MinMaxCurve(1 + (_score * floatValue[0]), 1 + (_score * floatValue[1]));
                    break;
                #endregion

                #region StartSize
                case ParticleIncreaseType.eStartSize:

                    Curve.constant = 1 + (_score * floatValue[0]);
                    main.startSize = Curve;
                    break;
                #endregion

                #region StartSizeMinMax
                case ParticleIncreaseType.eStartSizeMinMax:

                    Curve.constantMin = 1 + (_score * floatValue[0]);
                    Curve.constantMax = 1 + (_score * floatValue[1]);
                    main.startSize = Curve;
                    break;
                #endregion

                #region BurstMinMax
                case ParticleIncreaseType.eBurstMinMax:
                    ParticleSystem.Burst[] bursts = new ParticleSystem.Burst[1];

                    if (intValue.Length != 0)
                    {
                        // This replaces every existing burst with a single one, using intValue[0]
                        // and intValue[1]. Values outside the short range make Convert.ToInt16
                        // throw OverflowException.
                        bursts[0].minCount = System.Convert.ToInt16(1 + (_score * intValue[0]));
                        bursts[0].maxCount = System.Convert.ToInt16(1 + (_score * intValue[1]));
                        emt.SetBursts(bursts);
                    }

                    break;
                    #endregion
            }
        }
    }
}
