/// <summary>
/// Kinds of particle setting a ParticleIncrease rule can grow; Scene.Wind uses eRateOverTime,
/// eStartSize and eNone.
/// </summary>
public enum ParticleIncreaseType
{
    eNone,
    eRateOverTime,
    eMaxParticles,
    eStartLifeTime,
    eStartSize,
    eStartSizeMinMax,
    eBurstMinMax
}
