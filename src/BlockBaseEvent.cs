/*
 * Runs a tap-to-merge tile board, a square grid of levelled tiles. A first tap raises the
 * connected same-level group under the finger. A second tap on any tile of that group merges the
 * group into that tile and raises its level by one. Each tile's BlockSubEvent forwards clicks to
 * DoublePopChecking, Show3DofTheSame and DisapearPopedTiles, and the DownloadNewTiles coroutine
 * finishes the merge: remaining tiles fall, each column is refilled from the top with recycled
 * tile objects, the move is scored and the board is checked for any move left. NewStart must run
 * before the first click, because it builds the arrays on first use, and isClickable stays false
 * from a merge until the coroutine ends.
 */
using UnityEngine;
using System.Collections;

public class BlockBaseEvent : MonoBehaviour {
    /// <summary>
    /// Highest level a fresh board can roll; the cap rises as merges create higher levels.
    /// </summary>
    private const int DEFAULT_TILE_MAX_TYPE = 3;
    /// <summary>
    /// Size of the per-level tables; levels start at 1, so level n uses table slot n - 1.
    /// </summary>
    private const int MAX_LEVEL = 16;

    private const int DIR_LEFT = 0;
    private const int DIR_RIGHT = 1;
    private const int DIR_UP = 2;
    private const int DIR_DOWN = 3;

    public const int MOVTAG_STAY = 0;
    public const int MOVTAG_MOVE_ALONG = 1;

    public UILabel mCurScoreLabel;

    /// <summary>
    /// Tile display objects, indexed by object id; mSubEvents holds their BlockSubEvent components
    /// in the same order.
    /// </summary>
    public GameObject[] mObjBlocks;
    private BlockSubEvent[] mSubEvents;

    /// <summary>
    /// Board cells, indexed row * giBlockCntPerRow + column with row 0 at the bottom. Each cell
    /// records which display object currently shows it, so after tiles fall a cell's index and its
    /// objId no longer match.
    /// </summary>
    public BlockTile[] mBlockTiles;
    /// <summary>
    /// Rest position of each cell, indexed by cell rather than by object.
    /// </summary>
    private Vector3[] mDefaultPos;
    /// <summary>
    /// Scratch map from a refilled top cell to the display object recycled from a popped cell; -1
    /// when unused.
    /// </summary>
    private int[] mTmpObjIdForBlocks;

    private bool[][] mayAddNewBlock;
    private int[] mayAddNewBlockCnt;

    /// <summary>
    /// 1 marks a cell of the currently selected group; cleared at each new selection and at the end
    /// of a merge.
    /// </summary>
    private int[] popedTileSet;
    /// <summary>
    /// popedTileSetCnt is the group size found by the flood fill; popedTileCnt is the number of
    /// tiles consumed by a merge and feeds the score.
    /// </summary>
    private int popedTileSetCnt;
    private int popedTileCnt;

    private int[] typeSetArray;
    private int[] scoreTableArray;

    private bool isInited = false;
    private bool isClickable = true;
    private bool isAddElmAnimRunning = false;
    private AddBlockAnim curAddElmAnim;
    private Vector3[] detaPosForAddElmArray;
    /// <summary>
    /// Cell that receives the merge, or -1 when no group of two or more is selected; popedTileType
    /// is that group's level.
    /// </summary>
    private int popedTileId = -1;
    private int popedTileType = -1;
    private int mCurMaxBlockType = DEFAULT_TILE_MAX_TYPE;

    /// <summary>
    /// The label counts curScore up toward tarCurScore, which holds the real score, by
    /// addScoreAnimScale on each fixed step.
    /// </summary>
    private bool isAddScoreAnim = false;
    private int tarCurScore;
    private int addScoreAnimScale = 1;
    private float addScoreAnimSpeed = 0.02f;
    private int curScore;

    /// <summary> functions </summary>
    void Init() {
        // Allocates the per-cell arrays once, sized by the global cell count, then lays out the
        // board.
        mBlockTiles = new BlockTile[GVarSets.giBlockCnt];
        popedTileSet = new int[GVarSets.giBlockCnt];
        mDefaultPos = new Vector3[GVarSets.giBlockCnt];
        mSubEvents = new BlockSubEvent[GVarSets.giBlockCnt];

        mTmpObjIdForBlocks = new int[GVarSets.giBlockCnt];

        typeSetArray = new int[MAX_LEVEL];
        scoreTableArray = new int[MAX_LEVEL];

        Reset();
    }

    public void Reset() {
        // Example: level 3 sits in slot 2 and scores 2^2 * 3 = 12; level 1 scores 1 and level 2
        // scores 4.
        for (int i = 0; i < MAX_LEVEL; ++i) {
            typeSetArray[i] = i + 1;
            scoreTableArray[i] = (int)Mathf.Pow(2, i) * typeSetArray[i];
        }

        // Centers the grid on the parent. With 6 columns of width 100 and pitch 100 the offset is
        // -300 + 50 = -250, so columns sit at x = -250..250; rows use the height 108, giving -274
        // and rows at y = -274..226.
        int halfOffsetX = -GVarSets.giBlockWidth * GVarSets.giBlockCntPerRow / 2 + GVarSets.giBlockWidthWithGap / 2;
        int halfOffsetY = -GVarSets.giBlockHeight * GVarSets.giBlockCntPerRow / 2 + GVarSets.giBlockHeightWithGap / 2;
        for (int i = 0; i < GVarSets.giBlockCnt; ++i) {
            int x = i % GVarSets.giBlockCntPerRow;
            int y = i / GVarSets.giBlockCntPerRow;
            mObjBlocks[i].transform.localPosition =
                new Vector3(GVarSets.giBlockWidthWithGap * x + halfOffsetX,
                            GVarSets.giBlockHeightWithGap * y + halfOffsetY,
                            i);
            mDefaultPos[i] = mObjBlocks[i].transform.localPosition;

            // Identity mapping: cell i is shown by object i until tiles fall. Type -1 marks an
            // empty cell that UpdateDisplay skips.
            mBlockTiles[i].objId = i;
            mBlockTiles[i].type = -1;
            mSubEvents[i] = mObjBlocks[i].GetComponent<BlockSubEvent>();
            mSubEvents[i].mSprite.gameObject.transform.localScale = new Vector3(GVarSets.giBlockWidth, GVarSets.giBlockHeight, 1);
            // Lower rows get higher depth so tiles overlap downward correctly; the lock sprite
            // draws just above its tile.
            mSubEvents[i].mSprite.depth = GVarSets.giBlockCntPerRow - y;
            mSubEvents[i].mSptLock.depth = GVarSets.giBlockCntPerRow - y + 1;
            mSubEvents[i].mSptLock.gameObject.transform.localScale = mSubEvents[i].mSprite.gameObject.transform.localScale;
            mSubEvents[i].mSptLock.depth = mSubEvents[i].mSprite.depth + 1;
            mSubEvents[i].Hide3DTile();
            mSubEvents[i].mBaseEvent = this;
            mSubEvents[i].mId = i;
            mTmpObjIdForBlocks[i] = -1;
        }
    }

    public bool GetClickable() {
        return isClickable;
    }

    /// <summary>
    /// Names each occupied cell's sprite after its level (level 4 shows sprite tile4) on the object
    /// that currently holds that cell.
    /// </summary>
    private void UpdateDisplay() {
        for (int i = 0; i < GVarSets.giBlockCnt; ++i) {
            if (mBlockTiles[i].type >= 1) {
                mSubEvents[mBlockTiles[i].objId].mSprite.spriteName = "tile" + mBlockTiles[i].type.ToString();
            }
        }
    }

    /// <summary>
    /// Returns true only for a tap on a member of the already selected group. It also moves the
    /// merge target to the tapped cell, so a second tap on any tile of the group merges the group
    /// into that tile. A tap outside the group, or with nothing selected, returns false, and the
    /// caller treats it as a new selection.
    /// </summary>
    public bool DoublePopChecking(int id) {
        bool hasPoped = false;
        for (int i = 0; i < GVarSets.giBlockCnt; ++i) {
            if (popedTileSet[i] == 1 && i == id) {
                hasPoped = true;
            }
        }

        if (popedTileId >= 0 && hasPoped) {
            popedTileId = id;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts a merge. It blocks further clicks, slides every other group tile toward the target
    /// cell's rest position over 0.2 s, lowers all group tiles and counts them, the target
    /// included, in popedTileCnt. The coroutine is started by its name as a string, so a renamed
    /// DownloadNewTiles would no longer be found.
    /// </summary>
    public void DisapearPopedTiles() {
        isClickable = false;
        popedTileCnt = 0;
        for (int i = 0; i < GVarSets.giBlockCntPerRow; ++i) {
            for (int j = 0; j < GVarSets.giBlockCntPerRow; ++j) {
                // Walks column by column, bottom row first.
                int index = j * GVarSets.giBlockCntPerRow + i;
                if (popedTileSet[index] == 1 && index != popedTileId) {
                    TweenPosition ts = TweenPosition.Begin(
                        mObjBlocks[mBlockTiles[index].objId].gameObject,
                        0.2f,                                 // duration
                        Vector3.zero                          // shift
                        );
                    ts.from = mObjBlocks[mBlockTiles[index].objId].gameObject.transform.localPosition;
                    ts.to = mDefaultPos[popedTileId];

                    mSubEvents[mBlockTiles[index].objId].Hide3DTile();
                    popedTileCnt++;
                }

                if (index == popedTileId) {
                    mSubEvents[mBlockTiles[index].objId].Hide3DTile();
                    popedTileCnt++;
                }
            }
        }

        StartCoroutine("DownloadNewTiles");
    }

    private IEnumerator DownloadNewTiles() {
        // Waits out the 0.2 s slide started in DisapearPopedTiles before changing the board.
        yield return new WaitForSeconds(0.2f);

        // The target gains one level; a new board maximum also widens the range of levels that
        // refills can roll.
        mBlockTiles[popedTileId].type++;

        if (mBlockTiles[popedTileId].type > mCurMaxBlockType) {
            mCurMaxBlockType = mBlockTiles[popedTileId].type;

            // Only a level above the saved unlock level is saved, reported and celebrated; levels
            // 11 and up play a different clip.
            if (mCurMaxBlockType > GVarSets.gDataMgr.mData.mUnlockGameLvl) {
                GVarSets.gDataMgr.mData.mUnlockGameLvl = mCurMaxBlockType;
                GVarSets.gDataMgr.SaveData();
                GVarSets.gDataMgr.ReportUnlockLvl();
                if (mCurMaxBlockType >= 11) {
                    GVarSets.gAudioMgr.PlayAudioClipMain();
                }
                else {
                    GVarSets.gAudioMgr.PlayAudioClipSuccess(0.7f);
                }

                GVarSets.gCocktailMgr.DoingSuccess();
            }
        }
        UpdateDisplay();
        // Hides the consumed tiles. The target is then taken out of the set, so it counts as a
        // tile that stays and can fall.
        for (int i = 0; i < GVarSets.giBlockCnt; ++i) {
            if (popedTileSet[i] == 1 && i != popedTileId) {
                mObjBlocks[mBlockTiles[i].objId].gameObject.SetActive(false);
            }
        }
        popedTileSet[popedTileId] = 0;

        // Per column, hands each popped cell's object to a top cell, the lowest popped one going
        // to the top row. Example with 6 rows and rows 1 and 3 popped: the object from row 1 goes
        // to row 5 and the one from row 3 to row 4.
        for (int i = 0; i < GVarSets.giBlockCntPerRow; ++i) {
            int emptyTileCnt = 0;
            for (int j = 0; j < GVarSets.giBlockCntPerRow; ++j) {
                int index = j * GVarSets.giBlockCntPerRow + i;
                if (popedTileSet[index] == 1) {
                    emptyTileCnt++;
                    int newindex = (GVarSets.giBlockCntPerRow - emptyTileCnt) * GVarSets.giBlockCntPerRow + i;
                    mTmpObjIdForBlocks[newindex] = mBlockTiles[index].objId;
                }
            }
        }

        // Gravity pass per column: each remaining tile at row j drops by the number of popped
        // cells below it. Rows go bottom to top, so a tile is copied only into a cell that was
        // popped or already moved down, never over one still to be read. Example with rows 1 and 3
        // popped: row 2 drops to row 1, and rows 4 and 5 drop to rows 2 and 3.
        for (int i = 0; i < GVarSets.giBlockCntPerRow; ++i) {
            int downTileCnt = 0;
            for (int j = 1; j < GVarSets.giBlockCntPerRow; ++j) {
                downTileCnt = 0;
                int index = j * GVarSets.giBlockCntPerRow + i;
                int tmpId;
                if (popedTileSet[index] == 1) {
                    continue;
                }
                for (int k = 0; k < j; ++k) {
                    tmpId = k * GVarSets.giBlockCntPerRow + i;
                    if (popedTileSet[tmpId] == 1) {
                        ++downTileCnt;
                    }
                }
                if (downTileCnt > 0) {
                    TweenPosition moveToDefPosTs = TweenPosition.Begin(
                        mObjBlocks[mBlockTiles[index].objId].gameObject,
                        0.2f,           // duration
                        Vector3.zero    // shift
                        );

                    Vector3 tmpPos = mDefaultPos[index];
                    // Moves the end point down by downTileCnt row pitches.
                    tmpPos.y -= GVarSets.giBlockHeightWithGap * downTileCnt;
                    moveToDefPosTs.from = mDefaultPos[index];
                    moveToDefPosTs.to = tmpPos;

                    int newId = (j - downTileCnt) * GVarSets.giBlockCntPerRow + i;

                    mBlockTiles[newId].objId = mBlockTiles[index].objId;
                    mBlockTiles[newId].type = mBlockTiles[index].type;
                    // Sub-event id and draw depth follow the new cell, so later clicks and
                    // overlaps match its row.
                    mSubEvents[mBlockTiles[newId].objId].mId = newId;
                    mSubEvents[mBlockTiles[newId].objId].mSprite.depth = GVarSets.giBlockCntPerRow - (j - downTileCnt);
                    mSubEvents[mBlockTiles[newId].objId].mSptLock.depth = mSubEvents[mBlockTiles[newId].objId].mSprite.depth + 1;
                }
            }
            // The count of popped cells in the column equals the number of top cells left empty by
            // the gravity pass.
            int emptyTileCnt2 = 0;
            for (int j = GVarSets.giBlockCntPerRow - 1; j >= 0; --j) {
                int topId = j * GVarSets.giBlockCntPerRow + i;
                if (popedTileSet[topId] == 1) {
                    ++emptyTileCnt2;
                }
            }
            if (emptyTileCnt2 > 0) {
                for (int j = GVarSets.giBlockCntPerRow - emptyTileCnt2; j < GVarSets.giBlockCntPerRow; ++j) {
                    int index = j * GVarSets.giBlockCntPerRow + i;
                    mBlockTiles[index].objId = mTmpObjIdForBlocks[index];
                    // Rolls a level from 1 to the current maximum inclusive, because Random.Range
                    // on ints excludes its upper bound.
                    mBlockTiles[index].type = Random.Range(1, mCurMaxBlockType + 1);

                    mObjBlocks[mBlockTiles[index].objId].gameObject.SetActive(true);
                    mSubEvents[mBlockTiles[index].objId].mSprite.depth = GVarSets.giBlockCntPerRow - j;
                    mSubEvents[mBlockTiles[index].objId].mSptLock.depth = mSubEvents[mBlockTiles[index].objId].mSprite.depth + 1;
                    mSubEvents[mBlockTiles[index].objId].mId = index;

                    TweenPosition moveToDefPosTs = TweenPosition.Begin(
                        mObjBlocks[mBlockTiles[index].objId].gameObject,
                        0.2f,           // duration
                        Vector3.zero    // shift
                        );
                    Vector3 tmpPos = mDefaultPos[index];
                    // New tiles drop in from y = 512 to their rest position.
                    tmpPos.y = 512;
                    moveToDefPosTs.from = tmpPos;
                    moveToDefPosTs.to = mDefaultPos[index];
                }
            }
        }

        UpdateDisplay();

        // Waits for the fall and refill tweens before scoring.
        yield return new WaitForSeconds(0.2f);

        // Scores with the group's level from before the merge and the number of tiles consumed.
        CalCurScore();

        popedTileId = -1;
        popedTileType = -1;
        popedTileCnt = 0;
        for (int i = 0; i < GVarSets.giBlockCnt; ++i) {
            popedTileSet[i] = 0;
            mTmpObjIdForBlocks[i] = -1;
        }

        // With no matching neighbours left the game ends: a screenshot is captured, then the
        // failing screen is shown with the final score.
        if (CheckFailing()) {
            Application.CaptureScreenshot("Screenshot.png");
            GVarSets.gCocktailMgr.DoingFailing("No Matching!", tarCurScore, false);
        }
        isClickable = true;
    }

    /// <summary>
    /// Selects the connected same-level group around a tapped cell by flood fill, raises its tiles
    /// when it has at least two, and lowers every other tile. A lone tile stays marked in
    /// popedTileSet but leaves popedTileId at -1, so tapping it again is treated as a new
    /// selection.
    /// </summary>
    public void Show3DofTheSame(int id) {
        // Reset poped tile set
        for (int i = 0; i < GVarSets.giBlockCnt; ++i) {
            popedTileSet[i] = 0;
        }

        popedTileSetCnt = 0;
        _SearchNeighbourSame(id, mBlockTiles[id].type);

        for (int i = 0; i < GVarSets.giBlockCnt; ++i) {
            if (popedTileSet[i] == 1) {
                if (popedTileSetCnt > 1) {
                    mSubEvents[mBlockTiles[i].objId].Show3DTile();
                }
            }
            else {
                mSubEvents[mBlockTiles[i].objId].Hide3DTile();
            }
        }
        if (popedTileSetCnt > 1) {
            popedTileId = id;
            popedTileType = mBlockTiles[id].type;
        }
        else {
            popedTileId = -1;
            popedTileType = -1;
        }
    }

    /// <summary>
    /// Recursive four-way flood fill, with popedTileSet doubling as the visited set so each cell is
    /// counted once. The column check stops left and right steps at the row edges, and the range
    /// test above rejects up and down steps that leave the board. Recursion depth can reach the
    /// group size.
    /// </summary>
    private void _SearchNeighbourSame(int id, int val) {
        if (id < 0 || id >= GVarSets.giBlockCnt || popedTileSet[id] == 1) {
            return;
        }
        if (mBlockTiles[id].type == val) {
            popedTileSet[id] = 1;
            ++popedTileSetCnt;
        }
        else {
            return;
        }
        int tmp = id % GVarSets.giBlockCntPerRow;
        if (tmp - 1 >= 0) {
            _SearchNeighbourSame(id - 1, val);
        }
        if (tmp + 1 < GVarSets.giBlockCntPerRow) {
            _SearchNeighbourSame(id + 1, val);
        }
        
        _SearchNeighbourSame(id - GVarSets.giBlockCntPerRow, val);
        _SearchNeighbourSame(id + GVarSets.giBlockCntPerRow, val);
    }

    /// <summary>
    /// Starts a game: allocates on the first call, resets the layout, seeds the random generator
    /// from the clock and rolls each cell a level from 1 to 3. Tiles then drop in from y = 512,
    /// with durations shrinking by 0.02 s per cell, from 1.0 s for cell 0 to 0.3 s for cell 35, so
    /// later cells land sooner.
    /// </summary>
    public void NewStart() {
        if (!isInited) {
            Init();
            isInited = true;
        }

        Reset();

        isClickable = true;

        // The cast keeps only the low 32 bits of the tick count.
        Random.seed = (int)(System.DateTime.Now.Ticks);
        mCurMaxBlockType = DEFAULT_TILE_MAX_TYPE;
        for (int i = 0; i < GVarSets.giBlockCnt; ++i) {
            mBlockTiles[i].type = Random.Range(1, mCurMaxBlockType + 1);
            mSubEvents[i].mSprite.spriteName = "tile" + mBlockTiles[i].type.ToString();
        }

        for (int i = 0; i < GVarSets.giBlockCnt; ++i) {
            TweenPosition ts = TweenPosition.Begin(
                mObjBlocks[i].gameObject,
                1.0f - 0.02f * i,                                 // duration
                Vector3.zero                          // shift
                );
            Vector3 tmpPos = mDefaultPos[i];
            tmpPos.y = 512;
            ts.from = tmpPos;
            ts.to = mDefaultPos[i];
        }
        curAddElmAnim.isRunning = false;

        curScore = 0;
        tarCurScore = 0;
        isAddScoreAnim = false;
        
        mCurScoreLabel.text = "0";
    }

    /// <summary>
    /// Counts the displayed score up by addScoreAnimScale per fixed step and clamps at the target,
    /// so the last step never overshoots.
    /// </summary>
    void FixedUpdate() {
        if (isAddScoreAnim) {
            if (curScore < tarCurScore) {
                curScore += addScoreAnimScale;
                if (curScore >= tarCurScore) {
                    curScore = tarCurScore;
                }
                mCurScoreLabel.text = curScore.ToString();
            }
            else {
                isAddScoreAnim = false;
            }
        }
    }

    private void _VecSwap(Vector3 a, Vector3 b) {
        Vector3 c;
        c = a;
        a = b;
        b = c;
    }

    /// <summary>
    /// Returns true when no cell has a horizontal or vertical neighbour of the same level, so no
    /// move is left; it stops at the first matching pair.
    /// </summary>
    public bool CheckFailing() {
        bool ret = true;
        for (int i = 0; i < GVarSets.giBlockCnt; ++i) {
            if (i == popedTileId) {
                continue;
            }
            // The same row-edge guard as the flood fill keeps the left and right checks from
            // wrapping onto the next row.
            int tmp = i % GVarSets.giBlockCntPerRow;
            if (tmp - 1 >= 0 &&
                mBlockTiles[i - 1].type == mBlockTiles[i].type) {
                ret = false;
                break;
            }
            if (tmp + 1 < GVarSets.giBlockCntPerRow &&
                mBlockTiles[i + 1].type == mBlockTiles[i].type) {
                ret = false;
                break;
            }
            if (i - GVarSets.giBlockCntPerRow > 0 &&
                mBlockTiles[i - GVarSets.giBlockCntPerRow].type == mBlockTiles[i].type) {
                ret = false;
                break;
            }
            if (i + GVarSets.giBlockCntPerRow < GVarSets.giBlockCnt &&
                mBlockTiles[i + GVarSets.giBlockCntPerRow].type == mBlockTiles[i].type) {
                ret = false;
                break;
            }
        }

        return ret;
    }

    public int GetCurScore() {
        return tarCurScore;
    }

    /// <summary>
    /// Adds the level's table score times the truncated fourth root of the tile count: 2 to 15
    /// tiles multiply by 1, and 16 to 80 multiply by 2. Example: four level-2 tiles add 4 * 1 = 4.
    /// The count-up then steps by 2% of the gap, at least 1 per fixed step, so a gap of 1000 takes
    /// 50 steps.
    /// </summary>
    public int CalCurScore() {
        int tmpScoreAdd = tarCurScore + scoreTableArray[popedTileType - 1] *
                (int)Mathf.Sqrt(Mathf.Sqrt(popedTileCnt));
        if (tmpScoreAdd > curScore) {
            isAddScoreAnim = true;
            tarCurScore = tmpScoreAdd;
            addScoreAnimScale = (int)((tarCurScore - curScore) * addScoreAnimSpeed);
            if (addScoreAnimScale < 1) {
                addScoreAnimScale = 1;
            }
        }
        return tmpScoreAdd;
    }
}
