/*
 * Runs one battle. OnEnable resets the battle and ReSpellList spawns the current stage's monsters
 * from pools. Each LateUpdate treats an empty enemy list as a cleared stage: it runs the GenNext
 * coroutine, or shows the ending at stage 111. Tapping a card calls SpellGrap, which pulls bolts
 * from magicPools; LateUpdate then pins them to the pointer and aims them until TouchOut fires
 * them or a mouse-up makes ReleaseBolt cancel them. The isUsed flags, one per card, tie these
 * paths together: firing sets a flag, setglow shows it, and FailCheck ends the run once every
 * owned card is used while enemies remain and OnBolts is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EZObjectPools;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// Monster counts for one stage entry, by size; GenMonster spawns all Big, then all Middle, then
/// all Small.
/// </summary>
[System.Serializable]
public class MonType
{
    public int Big = 0;
    public int Middle = 0;
    public int Small = 0;
}

public class BattleManager : MonoBehaviour
{
    /// <summary>
    /// Souls gained in this battle only; OnEnable zeroes it, AddSoul raises it, and both the ad
    /// reward and the over panel use it times three.
    /// </summary>
    public int soul = 0;
	public int kill = 0;
	public Text soulLabel;
    private GameManager GM;

    public List<GameObject> Cards = new List<GameObject>();


    /// <summary>
    /// Indexed by card position, so it needs at least as many entries as Cards, because setglow
    /// reads isUsed[i] for every card.
    /// </summary>
    public bool[] isUsed;

    /// <summary>
    /// Scales applied to a spawned monster according to its MonSize.
    /// </summary>
    Vector3 bigsize = new Vector3(1.5f, 1.5f, 1f);
    Vector3 midsize = new Vector3(1.2f, 1.2f, 1f);
    Vector3 smallsize = new Vector3(0.7f, 0.7f, 1f);

    public TextMesh Label;

    public EZObjectPool soulPool,hudpool;
    public GameObject EndPanel;

    public GameObject AdsBtn;

    /// <summary>
    /// Set once the battle ad reward has paid; it blocks a second ad and LateUpdate hides AdsBtn
    /// while it is true.
    /// </summary>
    bool getreward;

    public Transform soulTarget;
    public Color[] dmgcolor;
    public bool CatchMagic;
    public EZObjectPool MonPool;
    public GameObject lastboss;
    public SpriteRenderer stagebg1;
    public TextMesh stageLabel;
    public SpriteRenderer gage1, gage2;
    public Transform gaget;
    Vector3 mpos;
    Vector3 angle;
    Coroutine co;
    public CanvasGroup endcg;
    public GameObject fadeobj;
    public Image fadeimg;
    int check;
    public EZObjectPool[] magicPools;
    /// <summary>
    /// Transforms of live monsters and the last boss; the stage only counts as cleared once this
    /// list is empty.
    /// </summary>
    public List<Transform> enemy = new List<Transform>();
    /// <summary>
    /// Held bolts sit one unit above the pointer; the launch threshold in LateUpdate subtracts this
    /// back out.
    /// </summary>
    Vector3 addposy = new Vector3(0f, 1f, 0f);
    /// <summary>
    /// Bolts still in play; FailCheck will not end the run while any remain, and ReSpellList
    /// deactivates and clears them.
    /// </summary>
    public List<GameObject> OnBolts = new List<GameObject>();

    private void Awake()
	{
        GM = GameManager.Instance;
    }

    /// <summary>
    /// The pooled soul waits 0.5 s, then flies to soulTarget over 0.5 s, and only on arrival is n
    /// credited and the object returned to the pool.
    /// </summary>
    public void GenSoul(Vector3 pos, int n)
	{
        GameObject go;
        soulPool.TryGetNextObject(pos, Quaternion.identity, out go);

        go.SetActive(true);
        go.transform.DOMove(soulTarget.position, 0.5f).SetDelay(0.5f).OnComplete(() =>
		{
			AddSoul(n);
            go.SetActive(false);
        });
    }
    /// <summary>
    /// Every pooled magic and monster is deactivated before ReSpellList spawns the stage, so
    /// nothing from an earlier battle stays in play; the Ad_Battle listener added here is removed
    /// in OnDisable.
    /// </summary>
    private void OnEnable()
    {
        ThirdpartyManager.Instance.ShowBanner();
        getreward = false;
        CatchMagic = false;
        EventManager.TriggerEvent(MyEvent.Battle_Reset);
        foreach (var item in magicPools)
        {
            for (int i = 0; i < item.ObjectList.Count; i++)
            {
                item.ObjectList[i].SetActive(false);
            }
        }
        for (int i = 0; i < MonPool.ObjectList.Count; i++)
        {
            MonPool.ObjectList[i].SetActive(false);
        }
        overPanel.SetActive(false);
        isOver = false;
        isMaking = false;
		kill = 0;
        ReSpellList();
		soul = 0;
		ShowSoul();
        EventManager.StartListening(MyEvent.Ad_Battle, Reward);
    }
    /// <summary>
    /// The loop rerolls offsets in a square of half-width 1.2 until the point is at least 1.2 from
    /// pos; e.g. (0.5, 0.5), about 0.71 away, is rejected, while (1.0, 1.0), about 1.41 away, is
    /// kept. type indexes dmgcolor.
    /// </summary>
    public void GenHUD(string dmg, int type, Vector3 pos)
	{
        Vector3 target = Vector3.zero;
        float length = 1.2f;
        do
        {
            target = pos + new Vector3(Random.Range(-length,length), Random.Range(-length, length),0);
        } while (Vector3.Distance(pos, target) < length);
        target.z = 0;

        GameObject go;
        hudpool.TryGetNextObject(target, Quaternion.identity, out go);
        go.GetComponent<Text>().text = "-"+dmg;
        go.GetComponent<Text>().color = dmgcolor[type];
        go.transform.localScale = Vector3.one;
        // Killing any tween left on the pooled popup stops two moves from stacking.
        go.transform.DOKill();
        go.SetActive(true);
		
		// The popup rises 2 units over 2 s and is put away when the rise completes.
		go.transform.DOMoveY(2, 2).SetRelative().OnComplete(() => go.SetActive(false));
		
    }
    private void OnDisable()
    {
        EventManager.StopListening(MyEvent.Ad_Battle, Reward);
        ThirdpartyManager.Instance.HideBanner();
    }
    /// <summary>
    /// Integer Random.Range excludes its maximum, so x runs from -5.00 to 4.99 in 0.01 steps, and y
    /// does the same plus offset (with 3.2, from -1.8 to 8.19); z copies y, so higher monsters get
    /// a larger z.
    /// </summary>
    Vector3 ranpos(float offset)
    {
        Vector3 tpos = Vector3.zero;
        tpos.x = Random.Range(-500, 500) * 0.01f;
        tpos.y = Random.Range(-500, 500) * 0.01f + offset;
        tpos.z = tpos.y;

        return tpos;
    }
    public void ShowAds()
    {
        if(!getreward)
        ThirdpartyManager.Instance.ShowRewardAd(RewardType.BattleSoul);
    }
    /// <summary>
    /// Raised through the Ad_Battle event; the flag is set at once and the payout comes 0.5 s later
    /// through Invoke by method name, so renaming rewarddelay silently stops the payout.
    /// </summary>
    void Reward()
    {
        getreward = true;
        Invoke("rewarddelay", 0.5f);
        
    }
    void rewarddelay()
    {
        // This pays three times the battle souls on top of what AddSoul already credited; e.g. 40
        // souls earns another 120.
        GM.AddSoul(soul * 3);
        ShowSoul();
        GM.CheckSound();
    }
    void ShowSoul()
    {
        // Shows the GM.Soul total, not this battle's soul count.
        soulLabel.text = GM.Soul.ToString("N0");
    }
    /// <summary>
    /// Credits both the battle count and GM, then refreshes the label.
    /// </summary>
    public void AddSoul(int N)
	{
		soul += N;
		GM.AddSoul(N);
		ShowSoul();
	}
    private void GenMonster(MonType monN)
    {
        Debug.Log("생성 > 대 :"+ monN.Big +" 중 :"+ monN.Middle + " 소 :"+ monN.Small);
        for (int j = 0; j < monN.Big; j++)
        {
            GameObject mon;
            MonPool.TryGetNextObject(ranpos(3.2f), Quaternion.identity, out mon);
            mon.GetComponent<Monster>().Size = MonSize.Big;
            mon.SetActive(true);
            mon.GetComponent<Monster>().Init();
            mon.transform.localScale = bigsize;
            enemy.Add(mon.transform);
        }
        for (int j = 0; j < monN.Middle; j++)
        {
            GameObject mon;
            MonPool.TryGetNextObject(ranpos(3.2f), Quaternion.identity, out mon);
            mon.GetComponent<Monster>().Size = MonSize.Middle;
            mon.SetActive(true);
            mon.GetComponent<Monster>().Init();
            mon.transform.localScale = midsize;
            enemy.Add(mon.transform);
        }
        for (int j = 0; j < monN.Small; j++)
        {
            GameObject mon;
            MonPool.TryGetNextObject(ranpos(3.2f), Quaternion.identity, out mon);
            mon.GetComponent<Monster>().Size = MonSize.Small;
            mon.SetActive(true);
            mon.GetComponent<Monster>().Init();
            mon.transform.localScale = smallsize;
            enemy.Add(mon.transform);
        }
    }
    /// <summary>
    /// Read at index GM.stage % 10 for stages up to 100, so it needs ten entries.
    /// </summary>
    public MonType[] StageMon;
    void ReSpellList()
    {
        stagebg1.transform.DOKill();
        stagebg1.transform.eulerAngles = Vector3.zero;
        stageLabel.text = GM.stage.ToString();
        Color col = Color.white;
        col.a = 0;
        stagebg1.color = col;
        stageLabel.color = col;

        gage1.color = col;
        gage2.color = col;
        for (int i = 0; i < OnBolts.Count; i++)
        {
            OnBolts[i].SetActive(false);
        }
        OnBolts.Clear();
        enemy.Clear();

        // The stage's last digit; e.g. stage 37 gives 7.
        int tN = GM.stage % 10;
		// At stage 111 the boss joins the enemy list; the generated branch below also runs because
		// 111 > 100, giving tN 1, 5 monsters, big 3.
		if(GM.stage == 111)
		{
            lastboss.SetActive(true);
            lastboss.GetComponent<Monster>().Init();
            enemy.Add(lastboss.transform);
        }
        else
		{
            lastboss.SetActive(false);
        }
        if (GM.stage <= 100)
        {
            
            Debug.Log(tN);
            GenMonster(StageMon[tN]);
        }
		else
		{          
            int big = 0;
            // Beyond stage 100, all = tN*3+2 monsters, and because of i <= big the first big+1 are
            // Big; e.g. stage 115 gives tN 5, all 17 and big (int)4.5 = 4, so 5 Big and 12 Middle.
            int all = (tN * 3) + 2;
            if (GM.stage > 100)
            {
                big = (int)((GM.stage - 100) * 0.3f);
            }          
            for (int i = 0; i < all; i++)
            {
                GameObject mon;
                MonPool.TryGetNextObject(ranpos(3.2f), Quaternion.identity, out mon);
                mon.GetComponent<Monster>().Size = MonSize.Middle;
                if (i <= big)
                {
                    mon.GetComponent<Monster>().Size = MonSize.Big;
                }
                mon.transform.localScale = mon.GetComponent<Monster>().Size == MonSize.Big ? bigsize : midsize;
                mon.GetComponent<Monster>().Init();
                mon.SetActive(true);
                enemy.Add(mon.transform);
            }
        }
        // Only the first GM.MySpell_Lv.Count cards are shown; then every card's used flag is
        // cleared before setglow redraws them.
        for (int i = 0; i < Cards.Count; i++)
        {
            Cards[i].SetActive(false);
        }
        for(int i = 0; i < Cards.Count; i++)
		{
			if(i<GM.MySpell_Lv.Count)
            Cards[i].SetActive(true);
        }
        for(int i = 0; i < isUsed.Length; i++)
        {
            isUsed[i] = false;
        }
        
        setglow();
    }
    /// <summary>
    /// isMaking is set first so LateUpdate does not start another copy each frame while the enemy
    /// list is empty. The coroutine waits, clears monsters, turns the backdrop, raises the stage,
    /// fades the banner in and out, and then spawns the next stage; isMaking is cleared last.
    /// </summary>
    IEnumerator GenNext()
    {
        isMaking = true;
        gaget.DOKill();
        // The gauge sits at 0.056 per stage, snapped with duration 0; e.g. stage 10 gives 0.56,
        // and after the stage increment it glides to the new spot.
        gaget.DOLocalMoveX(0.056f * GM.stage, 0);
        yield return new WaitForSeconds(1.5f);
        GM.RestSound();
        EventManager.TriggerEvent(MyEvent.Battle_Reset);
        for (int i = 0; i < MonPool.ObjectList.Count; i++)
        {
            MonPool.ObjectList[i].SetActive(false);
        }

        lastboss.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        stagebg1.transform.DOKill();
        stagebg1.transform.eulerAngles = Vector3.zero;
        stagebg1.transform.DORotate(new Vector3(0,0,90), 0.5f, RotateMode.WorldAxisAdd).SetEase(Ease.OutCirc);
        float a = 0;
        Color col = Color.white;
        col.a = a;
        GM.stage++;
        stageLabel.text = GM.stage.ToString();
        gaget.DOLocalMoveX(0.056f * GM.stage, 0.5f).SetDelay(0.1f);
        // Alpha steps by 0.05 per fixed update, so each fade takes about 20 physics steps.
        while (a<1)
		{
            a += 0.05f;
            col.a = a;
            stagebg1.color = col;
            stageLabel.color = col;

            gage1.color = col;
            gage2.color = col;
            yield return new WaitForFixedUpdate();
        }
        
        yield return new WaitForSeconds(0.5f);
        
        while (a>0)
        {
            a -= 0.05f;
            col.a = a;
            stagebg1.color = col;
            stageLabel.color = col;

            gage1.color = col;
            gage2.color = col;
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.1f);

        ReSpellList();
        isMaking = false;
    }

    /// <summary>
    /// Every card is reset to full alpha with the used mark hidden; used cards are then dimmed to
    /// 0.5, lose their glow and show the mark.
    /// </summary>
    void setglow()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            Cards[i].GetComponent<Spell>().cg.alpha = 1;
            Cards[i].GetComponent<Spell>().used.SetActive(false);
            if (isUsed[i])
            {
                Cards[i].GetComponent<Spell>().glows.enabled = false;
                Cards[i].GetComponent<Spell>().cg.alpha = 0.5f;
                Cards[i].GetComponent<Spell>().used.SetActive(true);
            }
        }
    }
    //bolt
    List<GameObject> currentbolt = new List<GameObject>();
    /// <summary>
    /// These lists run parallel to currentbolt, so index i names the same bolt in all three.
    /// </summary>
    List<Transform> magicT = new List<Transform>();
    List<Rigidbody2D> magicR = new List<Rigidbody2D>();
    /// <summary>
    /// 100 marks that no card is held; tapping the held card again matches N, redraws the cards and
    /// drops the hold.
    /// </summary>
    int currentN = 100;
    public void SpellGrap(int N)
    {
        currentbolt.Clear();
        magicT.Clear();
        magicR.Clear();
        if (!isUsed[N])
        {
            if (N == currentN)
            {
                setglow();
                currentN = 100;
            }
            else
            {
                currentN = N;
                mpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                for (int i = 0; i < magicMake().Count; i++)
                {
                    GameObject go;
                    magicPools[magicMake()[i]].TryGetNextObject(mpos, Quaternion.identity, out go);
                    go.SetActive(true);
                    currentbolt.Add(go);
                }
                int lv = GM.MySpell_Lv[currentN];
                // Level*1.1 is split across the bolts and truncated; e.g. level 10 gives 5 for two
                // bolts and 2 for five bolts.
                int spellpower = (int)(lv * 1.1f / currentbolt.Count);
                for (int i = 0; i < currentbolt.Count; i++)
                {
                    currentbolt[i].GetComponent<Bolt>().init(spellpower);
                    magicT.Add(currentbolt[i].transform);
                    magicR.Add(currentbolt[i].GetComponent<Rigidbody2D>());
                }

                CatchMagic = true;
                // While a card is held, every card is dimmed to 0.5 and then only the held one is
                // restored to full alpha.
                for (int i = 0; i < Cards.Count; i++)
                {
                    Cards[i].GetComponent<Spell>().cg.alpha = 0.5f;
                    Cards[i].GetComponent<Spell>().used.SetActive(false);
                    if (isUsed[i])
                    {
                        Cards[i].GetComponent<Spell>().glows.enabled = false;
                        Cards[i].GetComponent<Spell>().cg.alpha = 0.5f;
                        Cards[i].GetComponent<Spell>().used.SetActive(true);
                    }
                }
                Cards[N].GetComponent<Spell>().cg.alpha = 1;
            }
        }

    }
    /// <summary>
    /// Types 0 to 4 each use the pool of the same index, type 5 uses all five, and types 6 to 15
    /// each use a distinct pair of pools, from (0,1) to (3,4); any other type gives an empty list.
    /// </summary>
    List<int> magicMake()
    {
        List<int> t = new List<int>();
        int type = GM.MySpell_Type[currentN];
        switch (type)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                t.Add(type);                
                break;
            case 5:
                t.Add(0); t.Add(1); t.Add(2); t.Add(3); t.Add(4); 
                break;
            case 6:
                t.Add(0); t.Add(1);
                break;
            case 7:
                t.Add(0); t.Add(2);
                break;
            case 8:
                t.Add(0); t.Add(3);
                break;
            case 9:
                t.Add(0); t.Add(4);
                break;
            case 10:
                t.Add(1); t.Add(2);
                break;
            case 11:
                t.Add(1); t.Add(3);
                break;
            case 12:
                t.Add(1); t.Add(4);
                break;
            case 13:
                t.Add(2); t.Add(3);
                break;
            case 14:
                t.Add(2); t.Add(4);
                break;
            case 15:
                t.Add(3); t.Add(4);
                break;
        }
        return t;

    }

    /// <summary>
    /// From() makes the fade image run from alpha 0 up to its current alpha over 1 s, and the scene
    /// loads when that completes.
    /// </summary>
    public void goFirst()
	{
        fadeobj.SetActive(true);
        fadeimg.DOFade(0, 1).From().OnComplete(() =>
		{
            SceneManager.LoadScene("first");
        });
    }

    float localt = 0;
    Vector3 temppos0, temppos1;

    private void LateUpdate()
    {
        AdsBtn.SetActive(!getreward);
        // An empty enemy list counts as cleared only when no stage change is already in progress.
        if (enemy.Count <= 0 && !isMaking)
        {

            

            Debug.Log("적 없음");
			// Setting isMaking keeps the ending from being triggered again on later frames.
			if(GM.stage == 111)
			{
                isMaking = true;
                Debug.Log("엔딩");
                EndPanel.SetActive(true);
                endcg.DOKill();
                endcg.alpha = 0;
                endcg.DOFade(1, 1).SetDelay(2);
                GM.TopStage = 111;
                ThirdpartyManager.Instance.ReportLeaderBoardScore(GM.TopStage);
            }
            else
            co = StartCoroutine(GenNext());
        }
        if (!isOver)
        {
            FailCheck();
        }
        Label.text = GM.stage.ToString();
        mpos = Camera.main.ScreenToWorldPoint(Input.mousePosition) + addposy;
        if (magicT.Count > 0 && CatchMagic)
        {
            // While localt is at most 0.01, time accumulates and temppos1 is sampled; past that it
            // resets and temppos0 is sampled, so at 60 fps the two samples alternate frames.
            if (localt > 0.01f)
            {
                localt = 0;
                temppos0 = Input.mousePosition;
                    
                
            }
            else
            {
                localt += Time.deltaTime;
                temppos1 = Input.mousePosition;
            }
            angle = SeeAngle(temppos0, temppos1);
            for (int i = 0; i < magicT.Count; i++)
            {
                magicT[i].position = mpos;
                // The heading is applied only when the pointer moved and Atan2 gives an angle
                // strictly between 0 and 180, that is, a direction with positive y.
                if (temppos0 != temppos1)
                {
                    if (angle.z > 0 && angle.z < 180)
                        magicT[i].eulerAngles = angle;
                }
                // Velocity is zeroed each frame so physics cannot pull a held bolt away from the
                // pointer.
                magicR[i].velocity = Vector3.zero;
                
            }

            // Letting go cancels the hold, and the card stays unused.
            if (Input.GetMouseButtonUp(0))
            {
                ReleaseBolt();
            }

            // mpos.y minus addposy.y is the raw pointer height, so dragging above world y -4.2
            // launches the held bolts.
            if (mpos.y - addposy.y > -4.2f)
            {

                TouchOut();
            }
        }
    }

    /// <summary>
    /// The run is over only when enemies remain, no owned card is unused and OnBolts is empty.
    /// </summary>
    void FailCheck()
    {
        check = 0;
        if (enemy.Count > 0)
        {
            for (int i = 0; i < GM.MySpell_Lv.Count; i++)
            {
                if (!isUsed[i])
                {
                    check++;
                }
            }
            if (check == 0)
            {
                if (OnBolts.Count <= 0)
                {
                    isOver = true;
                    Debug.Log("게임오버");
                    ShowOver();
                }
            }
        }

    }
    public Text overStage, overKill, overSoul, overbonusSoul;
    public CanvasGroup overcg;
    public Text BestStage;

    /// <summary>
    /// The best-stage text first shows the old record; on a new record TopStage is raised and the
    /// label updates when the first scale tween completes.
    /// </summary>
    void ShowOver()
    {
        BestStage.transform.DOKill();
        BestStage.transform.localScale = Vector3.one;
        BestStage.text = GM.TopStage.ToString();
        
        overcg.DOKill();
        overcg.alpha = 0;
		overcg.DOFade(1, 1);
        overStage.text = GM.stage.ToString();
        overKill.text = kill+" 杀";
        overSoul.text = soul.ToString("N0");
        // The bonus shown is the same three-times payout that rewarddelay adds.
        overbonusSoul.text = (soul * 3).ToString("N0");
        overPanel.SetActive(true);
        if (GM.TopStage < GM.stage)
        {
            GM.TopStage = GM.stage;
            BestStage.transform.DOScale(Vector3.one, 1).From().OnComplete(() =>
            {
                BestStage.transform.DOScale(Vector3.one * 1.5f, 0.5f).From().SetEase(Ease.InBack);
                BestStage.text = GM.TopStage.ToString();

            });
        }
        ThirdpartyManager.Instance.ReportLeaderBoardScore(GM.TopStage);
    }
    


    public popup_battleSelect bs;
    public GameObject overPanel;
    bool isOver;

    public void SoulBonusAD()
	{
    }
    /// <summary>
    /// The card is marked used and each bolt is sent along its right axis at 20 units per second;
    /// the references are dropped without deactivating the bolts, so they keep flying.
    /// </summary>
    public void TouchOut()
    {
        if (CatchMagic)
        {
            isUsed[currentN] = true;

            for (int i = 0; i < magicT.Count; i++)
            {
                magicR[i].velocity = magicT[i].right * 20f;
            }
            CatchMagic = false;
            Debug.Log("발사");
            currentbolt.Clear();
            magicT.Clear();
            magicR.Clear();
            setglow();
            // The fired card is no longer held, so the next tap on it grabs it again.
            currentN = 100;
        }
    }
    /// <summary>
    /// Held bolts go back to the pool and the card is not marked used.
    /// </summary>
    void ReleaseBolt()
    {
        Debug.Log("취소");
        CatchMagic = false;
        for (int i = 0; i < currentbolt.Count; i++)
        {
            currentbolt[i].SetActive(false);
        }
        currentbolt.Clear();
        magicT.Clear();
        magicR.Clear();
        setglow();
        currentN = 100;
    }

    public bool isMaking;


    /// <summary>
    /// Returns only a z rotation in degrees, from -180 to 180; e.g. a move from (0,0) to (1,1)
    /// gives 45.
    /// </summary>
    Vector3 SeeAngle(Vector3 vStart, Vector3 vEnd)
    {
        Vector2 vDir = vEnd - vStart;
        float fZ = Mathf.Atan2(vDir.y, vDir.x) * Mathf.Rad2Deg;
        Vector3 tempv = Vector3.zero;
        tempv.z = fZ;

        return tempv;
    }
}
