using UnityEngine;

/// <summary>
/// Base of the spell effects shown on the magic circle; each spell grows its support particle systems in
/// OnOwnScoreChange.
/// </summary>
public class Magic : MonoBehaviour
{
    public ParticleSystem[] particleList;
    public int particleCount;
    public bool isMagicOptimize;

    protected virtual void Awake()
    {
    }

    /// <summary>
    /// Turns every support system off, so the spell starts again from system 0.
    /// </summary>
    protected virtual void OnEnable()
    {
        for (int i = 0; i < particleList.Length; i++)
        {
            particleList[i].gameObject.SetActive(false);
        }
    }

    public virtual void OnOwnScoreChange(int _score)
    {
    }
}
