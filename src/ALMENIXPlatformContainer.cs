/*
 * Runs an endless scrolling floor from a fixed ring of 14 columns. Each frame in Play or
 * PlayDeadBegin it shifts every column left by the current speed. Once the leftmost column is 8
 * units behind the character, it recolours that column, moves it to the right end and advances the
 * ring indices. The same recycle step walks a slow colour gradient and counts columns between
 * obstacle placements, while speed is tweened up at play start and down at death.
 */
using System.Collections.Generic;
using UnityEngine;

public class ALMENIXPlatformContainer : MonoBehaviour
{
    protected static ALMENIXPlatformContainer instance = null;

    public static ALMENIXPlatformContainer Instance { get { return instance; } }

    void Awake() {
        if (instance != null && instance != this) {
            Destroy(this.gameObject);

            return;
        }

        instance = this;
    }

    void OnApplicationQuit() {
        instance = null;
    }

    public float columnMoveSpeed { get; private set; }

    private const int NextColorBlockCountX = 100;
    /// <summary>
    /// Position along the current colour gradient; one step per recycled column, 100 steps per
    /// gradient.
    /// </summary>
    private int currColorBlockIndex;

    private const int MaxNextObstacleBlockCountX = 21;
    private const int MinNextObstacleBlockCountX = 19;
    /// <summary>
    /// Columns to recycle before the next obstacle; set to 21 on home start and lowered by one per
    /// placement down to 19.
    /// </summary>
    private int nextObstacleBlockCountX;
    private int obstacleBlockIndex;

    private const float InitColumnPosX = -8;
    /// <summary>
    /// Both indices point into lPlatformColumn as a ring; walking from leftmost with wraparound
    /// gives the columns from left to right.
    /// </summary>
    private int leftmostColIndex;
    private int rightmostColIndex;
    public const int PlatformColumnCount = 14;
    private List<ALMENIXPlatformColumn> lPlatformColumn = new List<ALMENIXPlatformColumn>(PlatformColumnCount);

    private const float MaxColumnMoveSpeed = 6;
    private ALMENIXObstacleContainer obstacleContainer;
    
    public DMTDPS coinAddPS { get; private set; }

    private Color startColor = Color.white;
    private Color endColor = Color.white;

    public void Create() {
        leftmostColIndex = 0;
        rightmostColIndex = PlatformColumnCount - 1;

        Object platfromColumnPrefab = Resources.Load("Prefabs/TD/Platform Col");
        Object platfromBrickPrefab = Resources.Load("Prefabs/TD/Platform Brick");
        Object platfromBrickTopPrefab = Resources.Load("Prefabs/TD/Platform Brick Top");

        ALMENIXPlatformColumn platfromColumn;
        float posX = InitColumnPosX;
        for (int i = 0; i < PlatformColumnCount; i++) {
            platfromColumn = (Instantiate(platfromColumnPrefab) as GameObject).GetComponent<ALMENIXPlatformColumn>();
            platfromColumn.transform.parent = this.transform;
            platfromColumn.Create(platfromBrickPrefab, platfromBrickTopPrefab);
            lPlatformColumn.Add(platfromColumn);
            
            posX += ALMENIXPlatformBrick.TileSize;
        }

        obstacleContainer = this.transform.Find("Obstacle Container").GetComponent<ALMENIXObstacleContainer>();
        obstacleContainer.Create();

        coinAddPS = this.transform.Find("Coin Add PS").GetComponent<DMTDPS>();

        startColor = GetRandColor();
        endColor = GetRandColor();

        currColorBlockIndex = 0;
        // Colours only the first 14 of the 100 gradient steps, so the starting floor spans
        // fractions 0 to 0.13.
        while (currColorBlockIndex < PlatformColumnCount) {
            Color currColor = Color.Lerp(startColor, endColor, currColorBlockIndex / (float)NextColorBlockCountX);
            lPlatformColumn[currColorBlockIndex].SetColor(currColor);

            currColorBlockIndex++;
        }
    }

    private void InitColumns() {
        float posX = InitColumnPosX;
        int offset = 0;

        // Lays out the ring from leftmost, wrapping to index 0, at x = -8, -6, ..., 18, so a fresh
        // layout always returns the leftmost column to -8.
        for (int i = leftmostColIndex; i < PlatformColumnCount; i++) {
            lPlatformColumn[i].SetLocalPosX(posX + offset * ALMENIXPlatformBrick.TileSize);

            offset++;
        }

        for (int i = 0; i < leftmostColIndex; i++) {
            lPlatformColumn[i].SetLocalPosX(posX + offset * ALMENIXPlatformBrick.TileSize);

            offset++;
        }

        obstacleBlockIndex = 0;
    }

    public void StartHomeBeginState() {
        InitColumns();

        obstacleContainer.StartHomeBeginState();
        nextObstacleBlockCountX = MaxNextObstacleBlockCountX;
    }

    public void StartPlayBeginState() {
        //  Revive인 경우에는 원래 초기 위치로 다시 되돌림
        if (DMGameManager.Instance.IsContinue()) {
            InitColumns();
        }

        this.columnMoveSpeed = 0;

        // Speed stays 0 for two seconds, then eases from 0 to 6 over one second.
        LeanTween.value(this.gameObject, 0, MaxColumnMoveSpeed, 1).
            setEase(LeanTweenType.easeInQuad).
            setDelay(2).
            setOnUpdate((float value) => {
                columnMoveSpeed = value;
            });
    }

    public void StartPlayDeadBeginState() {
        LeanTween.cancel(this.gameObject);

        // Decelerates from whatever speed was reached, so the floor keeps sliding through
        // PlayDeadBegin until it stops.
        LeanTween.value(this.gameObject, columnMoveSpeed, 0, DMGameManager.Instance.GetGameStateFinishDuration(DMGameState.PlayDeadBegin)).
            setEase(LeanTweenType.easeInCirc).
            setOnUpdate((float value) => {
                columnMoveSpeed = value;
            });
    }

    public void StartResultBeginState() {
        obstacleContainer.StartResultBeginState();
    }

    public float GetColumnMoveSpeedPercent() {
        return this.columnMoveSpeed / MaxColumnMoveSpeed;
    }

    public float GetInitCamTargetPosX() {
        return lPlatformColumn[leftmostColIndex].GetLocalPosX() - InitColumnPosX;
    }

    void Update() {
        switch(DMGameManager.Instance.currGameState) {
            case DMGameState.Play:
            case DMGameState.PlayDeadBegin:
                MoveColumns();
                MoveColumnRightMost();
                break;
        }
    }

    private void MoveColumns() {
        // Rebuilds every position from the leftmost one so the columns stay exactly 2 units apart;
        // at speed 6 and 60 frames per second the floor moves 0.1 per frame.
        float posX = lPlatformColumn[leftmostColIndex].GetLocalPosX() - columnMoveSpeed * Time.deltaTime;
        for (int i = leftmostColIndex; i < lPlatformColumn.Count; i++) {
            lPlatformColumn[i].SetLocalPosX(posX);
            posX += ALMENIXPlatformBrick.TileSize;
        }

        for (int i = 0; i < leftmostColIndex; i++) {
            lPlatformColumn[i].SetLocalPosX(posX);
            posX += ALMENIXPlatformBrick.TileSize;
        }
    }

    private void MoveColumnRightMost() {
        // Recycles at most one column per frame: nothing happens until the leftmost column is at
        // or behind the character's x minus 8.
        if (lPlatformColumn[leftmostColIndex].GetLocalPosX() > ALMENIXUserContainer.Instance.character.GetPosX() + InitColumnPosX) {
            return;
        }

        currColorBlockIndex++;
        // After 100 recycled columns the gradient restarts from the old end colour toward a new
        // random one, so colours do not jump; at index 50 a column gets the midpoint colour.
        if (currColorBlockIndex >= NextColorBlockCountX) {
            currColorBlockIndex = 0;
            startColor = endColor;
            endColor = GetRandColor();
        }

        Color currColor = Color.Lerp(startColor, endColor, currColorBlockIndex / (float)NextColorBlockCountX);
        lPlatformColumn[leftmostColIndex].SetColor(currColor);
        
        //  맨 뒤로 이동시킴
        float posX = lPlatformColumn[rightmostColIndex].GetLocalPosX() + ALMENIXPlatformBrick.TileSize;
        lPlatformColumn[leftmostColIndex].MoveRightMost(posX);

        // The moved column becomes the rightmost, and leftmost advances with wraparound, so index
        // 13 is followed by 0.
        rightmostColIndex = leftmostColIndex;

        leftmostColIndex = leftmostColIndex + 1;
        if (leftmostColIndex >= PlatformColumnCount) {
            leftmostColIndex = 0;
        }

        //  obstacle block을 배치하거나, 있다면 숨겨줌
        obstacleBlockIndex++;
        // With the count at 21, the first obstacle lands on the 21st recycled column, the next
        // after 20 more, then every 19. Otherwise, if the recycled column still carries the
        // obstacle, the obstacle is hidden because its column has just moved from behind the
        // character to the front.
        if (obstacleBlockIndex >= nextObstacleBlockCountX) {
            obstacleBlockIndex = 0;
            obstacleContainer.Show(lPlatformColumn[rightmostColIndex]);

            if (nextObstacleBlockCountX > MinNextObstacleBlockCountX) {
                nextObstacleBlockCountX--;
            }
        }
        else if (obstacleContainer.GetParentPlatformColumn() == lPlatformColumn[rightmostColIndex]) {
            obstacleContainer.Hide(false);
        }
    }

    private Color GetRandColor() {
        Color color = Color.white;

        float maxValue = 0.8f;
        float middleValue = Random.Range(0.0f, 0.8f);
        float minValue = 0f;

        // The integer Random.Range excludes its upper bound, giving three families: strong red
        // with random green, random red with strong blue, or strong green with random blue; alpha
        // stays 1.
        switch (Random.Range(0, 3)) {
            case 0:
                color.r = maxValue * 0.9f;
                color.g = middleValue;
                color.b = minValue;
                break;
            case 1:
                color.r = middleValue;
                color.g = minValue;
                color.b = maxValue;
                break;
            default:
                color.r = minValue;
                color.g = maxValue * 0.7f;
                color.b = middleValue;
                break;
        }

        return color;
    }
}
