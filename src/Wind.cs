/*
 * Drives the wind magic's support particles, which are tiered by score. OnEnable turns on the
 * first tier and sets particleCount to 6. OnOwnScoreChange picks a band: scores below 10 use
 * system 0, below 25 use 1, below 40 use 2, below 55 use 3 and 4 together, and below 80 use 5.
 * Each tier is scaled by the score minus its band's lower bound, so every tier grows from zero.
 * Nothing here deactivates earlier tiers, so they stay lit as the score rises.
 */
using UnityEngine;

public class Wind : Magic
{

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        particleList[0].gameObject.SetActive(true);
        particleCount = 6;
    }

    /// <summary>
    /// 서포트 파티클을 스코어에 따라 갱신시켜줍니다.
    /// </summary>
    public override void OnOwnScoreChange(int _score)
    {
        if (_score < 10)
        {
            // For example, score 30 falls in the third band and calls particleList[2].Increase(5).
            particleList[0].gameObject.SetActive(true);

            particleList[0].Play();
            particleList[0].GetComponent<ParticleIncrease>().Increase(_score);
        }
        else if (_score < 25)
        {
            particleList[1].gameObject.SetActive(true);

            particleList[1].Play();
            particleList[1].GetComponent<ParticleIncrease>().Increase(_score - 10);
        }
        else if (_score < 40)
        {
            particleList[2].gameObject.SetActive(true);

            particleList[2].Play();
            particleList[2].GetComponent<ParticleIncrease>().Increase(_score - 25);
        }

        else if (_score < 55)
        {
            particleList[3].gameObject.SetActive(true);
            particleList[4].gameObject.SetActive(true);

            particleList[3].Play();
            particleList[4].Play();

            particleList[3].GetComponent<ParticleIncrease>().Increase(_score - 40);
            particleList[4].GetComponent<ParticleIncrease>().Increase(_score - 40);
        }
        else if (_score < 80)
        {
            // Once tier 5 takes over, tiers 3 and 4 stay active but are cut to one particle each,
            // and only when isMagicOptimize is set.
            if (isMagicOptimize)
            {
                // Each system is reduced once, on the first score change past 55.
                if (particleList[3].GetComponent<ParticleIncrease>().isOptimized == false)
                {
                    particleList[3].GetComponent<ParticleIncrease>().Optimize();
                }

                if (particleList[4].GetComponent<ParticleIncrease>().isOptimized == false)
                {
                    particleList[4].GetComponent<ParticleIncrease>().Optimize();
                }
            }

            particleList[5].gameObject.SetActive(true);

            particleList[5].Play();
            particleList[5].GetComponent<ParticleIncrease>().Increase(_score - 55);
        }
        else if (_score < 100)
        {
            if (isMagicOptimize)
            {
                if (particleList[5].GetComponent<ParticleIncrease>().isOptimized == false)
                {
                    particleList[5].GetComponent<ParticleIncrease>().Optimize();
                }
            }
        }
    }
}
