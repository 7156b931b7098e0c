/*
 * Runs one monster: on every enable it resets its visuals, picks a random sprite, derives its
 * maximum HP from the current stage and its size, and fills its HP gage. Hit lowers HP, flashes
 * the sprite and asks BattleManager for a damage number, but never kills directly. LateUpdate
 * polls HP each frame and calls Dead once no bounce is running. Dead removes the monster from
 * BM.enemy, counts the kill and spawns souls. MoveToOther starts a chained bounce that damages
 * this monster and hops it toward the listed others, splitting the chain as it goes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class Monster : MonoBehaviour
{
    public bool LastBoss;
    public int HP;
    Transform myT;

    public Transform gage;

    GameManager GM;
    public GameObject winFx;
    public GameObject killfx;
    public SpriteRenderer sprite;
    BattleManager BM;
    public GameObject spriteObj;
    public GameObject Deadfx;
    public GameObject bornfx;
    public MonSize Size;
    public Transform imgobj;
    void Awake() 
    {
        GM = GameManager.Instance;
        BM = FindObjectOfType<BattleManager>();
        myT = transform;
    }

    public GameObject hpbar;

    /// <summary>
    /// HP grows with the stage and with the square of its tens digit. At stage 25, tens is 2 and
    /// normal is 250+10+40 = 300. Up to stage 100 the value comes from weak = 42 instead, so Big
    /// gets 126, Middle 42 and any other size 14.
    /// </summary>
    int FullHP()
    {
        int num = GM.stage;
        int tens = (int)(num * 0.1f);
        int normal = num * 10 + 10 + 10 * tens* tens;
        
        
        if (LastBoss)
        {
            // At stage 100, tens is 10 and normal is 2010, so the last boss gets 2010 + 0 + 100000
            // = 102010.
            return normal + (GM.stage - 100) * normal + 100000;
        }
        if (GM.stage <= 100)
        {
            int weak = (tens * tens * 10 + 2);
            switch (Size)
            {
                case MonSize.Big:
                    return weak * 3;
                case MonSize.Middle:
                    return weak;
                default:
                    // Integer division rounds down; the floor of 1 keeps a monster from spawning
                    // dead.
                    var minHp = weak / 3;
                    if(minHp < 1)
                    {
                        minHp = 1;
                    }
                    return minHp;
            }
        }
        else
        {
            // At stage 120, tens is 12 and normal is 1200+10+1440 = 2650. Big and Middle both get
            // 2650 + 20*2650 = 55650; other sizes get 120 + 3*144 = 552.
            switch (Size)
            {
                case MonSize.Big:
                    return normal + (GM.stage - 100) * normal;
                case MonSize.Middle:
                    return normal + (GM.stage - 100) * normal;
                default:                    
                    return GM.stage + 3 * tens * tens;
            }
        }
    }

    void OnEnable()
    {
        if(GM == null)
        {
            GM = GameManager.Instance;
        }
        
        Init();
    }
    int soul;
    public void Init()
    {
        // Deactivating and then reactivating the effect restarts it even if it was already active
        // from a previous life.
        bornfx.SetActive(false);
        bornfx.SetActive(true);
        spriteObj.SetActive(true);
        Deadfx.SetActive(false);
        hpbar.SetActive(true);
        if (BM == null)
        {
            BM = FindObjectOfType<BattleManager>();
        }
        isdead = false;
        int tens = (int)(GM.stage * 0.1f);
        // Souls also scale with the tens digit: at stage 25 a Big monster drops 2+10 = 12 and any
        // other size drops 1+6 = 7.
        if (Size == MonSize.Big)
        {
            soul = 2 + tens * 5;
            sprite.sprite = GM.enemyBosssprite[Random.Range(0, GM.enemyBosssprite.Length)];

        }
        else
        {
            soul = 1 + tens * 3;
            sprite.sprite = GM.enemysprite[Random.Range(0, GM.enemysprite.Length)];
        }
        // Killing old tweens first keeps pooled monsters from stacking a second endless squash
        // loop on each re-enable.
        imgobj.DOKill();
        imgobj.localScale = Vector3.one;
        float speed = Random.Range(0.4f, 0.7f);
        imgobj.DOScaleY(0.9f, speed).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);

        sprite.DOKill();
        sprite.color = Color.white;

        HP = FullHP();
        winFx.SetActive(false);
        killfx.SetActive(false);


        
        myT.DOKill();

        SetHpGage();
    }

    /// <summary>
    /// HP is clamped at 0 here, and death is left to LateUpdate. The type value is only passed on
    /// to GenHUD.
    /// </summary>
    public void Hit(int damage, int type)
    {
        if (!isdead)
        {
            sprite.DOKill();
            sprite.color = Color.white;
            // From() starts the tween at red and fades back to the white set just above.
            sprite.DOColor(Color.red, 0.5f).From();
            HP -= damage;
            if (HP <= 0)
            {
                HP = 0;
            }

            BM.GenHUD(damage.ToString(), type, this.transform.position);

            SetHpGage();
        }
    }

    public void Kill()
    {
        if (!LastBoss)
        {
            killfx.SetActive(false);
            killfx.SetActive(true);

            HP = 0;
            SetHpGage();
        }
    }
    void SetHpGage()
    {
        // FullHP is recomputed on every call, so the gage matches the current stage: 21 of 42 HP
        // gives a half-width bar.
        float per = HP * 1f / FullHP();
        if (per < 0)
        {
            per = 0f;
        }
        gage.localScale = new Vector3(per, 1f, 1f);
    }


    void Dead()
    {
        if(!isdead)
        {
            GM.CheckSound();
            isdead = true;
            BM.enemy.Remove(myT);
            hpbar.SetActive(false);
            spriteObj.SetActive(false);
            Deadfx.SetActive(true);
            BM.kill++;

            BM.GenSoul(myT.position,soul);              
        }
    }

    /// <summary>
    /// Each hop halves the damage and never lets it go below 1: 7 becomes 3, and 1 becomes 0, which
    /// is raised to 1.
    /// </summary>
    public void MoveToOther(Monster[] others, int damage)
    {
        ing = true;
        dmg = (int)(damage * 0.5f);
        if (dmg < 1)
        {
            dmg = 1;
        }
        StartCoroutine(move(others));
    }
    bool ing = false;
    IEnumerator move(Monster[] other)
    {
        winFx.SetActive(false);
        myT.DOKill();
        Hit(dmg,2);
        
        if (other.Length > 0)
        {
            
            winFx.SetActive(true);
            List<Monster> enemyList = other.ToList();
            // The target point gets a random offset of up to 0.5 on x and y, so bouncing monsters
            // don't land exactly on top of each other.
            myT.DOMove(enemyList[0].transform.position + randomPos(1), 0.5f);
            yield return new WaitForSeconds(0.5f);
            Monster next = enemyList[0];
            enemyList.RemoveAt(0);
            if (enemyList.Count > 0)
            {
                // Both monsters continue through the remaining list, and MoveToOther halves the
                // already halved value again: a chain started with 20 hits for 10, then each
                // branch hits for 5.
                MoveToOther(enemyList.ToArray(), dmg);
                next.MoveToOther(enemyList.ToArray(), dmg);
                // The new bounce clears ing when it ends.
                yield break;
            }
            else
            {
                next.Hit(dmg, 2);
            }

        }
        ing = false;        
    }

    void LateUpdate()
    {   
        // While a bounce is running, a monster at 0 HP stays alive until the bounce coroutine
        // ends.
        if (!ing)
        {
            if (HP <= 0)
            {                
                if (!isdead)
                {
                    Dead();
                }else
                {
                    if (BM.enemy.Contains(myT))
                    {
                        Dead();
                    }
                    
                }
            }
        }
    }
    Vector3 randomPos(int i)
    {
        Vector2 re = Vector2.zero;
        re.x = Random.Range(-0.5f, 0.5f) * i;
        re.y = Random.Range(-0.5f, 0.5f) * i;
        return re;
    }
    int dmg;
    bool isdead;
}
