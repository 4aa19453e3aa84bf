/*
 * Builds fixed sets of waypoint paths once in Start and moves a group of dancer GameObjects and
 * one boss along them with DOTween sequences. GetDanceType maps a jelly color to a dance type and
 * sets shared static tuning (path duration, loop mode, whether the boss chases the player).
 * DoDance reads that tuning, so GetDanceType must run before DanceMonkeyDance. Each path set holds
 * five arrays: entries 0 to 3 are dancer paths whose first points are greedily matched to the
 * nearest dancers, and entry 4 belongs to the boss. All path arrays are static and are rebuilt
 * whenever an instance runs Start.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class PiruetManager : MonoBehaviour {

    /// <summary>
    /// Each value selects one of the static path sets in DanceMonkeyDance. GetDanceType never
    /// returns SPIRAL, so that set is reached only when SPIRAL is passed in directly.
    /// </summary>
    public enum DANCE_TYPES {
        CIRCULAR,
        STRIPES,
        BORDERS,
        EDGES,
        SPIRAL,
        SNAKE
    };
    
    /// <summary>
    /// Inset in world units, applied to screen-edge coordinates so path points stay inside the
    /// screen. The Spirals set doubles it.
    /// </summary>
    private float fScreenBuffer = 150;

    /// <summary>
    /// Sweep covered by RandomCircle. Its loop runs while the angle is at most start plus this
    /// value, so the last point repeats the first.
    /// </summary>
    private const int CIRCLE_DEGREES = 360;

    /// <summary>
    /// Loop mode for the dance path tweens, set by GetDanceType. Restart suits closed paths that
    /// end on their first point; Yoyo plays two-point segments back and forth.
    /// </summary>
    private static LoopType DanceLoopType;
    
    /// <summary>
    /// Passed to DOPath as the duration in seconds of one pass over a path, so a larger value makes
    /// the dance slower. GetDanceType overwrites it.
    /// </summary>
    private static float DanceSpeed = 7;
    /// <summary>
    /// Speed handed to FollowTarget.Follow when the boss chases the player. GetDanceType resets it
    /// to 2.6 on every call, and only EDGES lowers it to 2.
    /// </summary>
    private static float FBossSpeed;

    /// <summary>
    /// Every set has five paths. DoDance matches dancers to entries 0 to 3 by their first points
    /// and sends the boss to entry 4. Coordinates run from -ScreenSize.x to +ScreenSize.x,
    /// symmetric about x = 0.
    /// </summary>
    private static Vector3[][] CircularPaths = new Vector3[5][];
    private static Vector3[][] Borders = new Vector3[5][];
    private static Vector3[][] HorizontalStripes = new Vector3[5][];
    private static Vector3[][] VerticleStripes = new Vector3[5][];
    private static Vector3[][] Edges = new Vector3[5][];
    private static Vector3[][] EdgeCircles = new Vector3[5][];
    private static Vector3[][] Spirals = new Vector3[5][];
    private static Vector3[][] Snake = new Vector3[5][];
    
    /// <summary>
    /// When true, the boss only moves to the first point of path 4 and then follows the player.
    /// When false, it loops path 4 the way the dancers loop theirs.
    /// </summary>
    private static bool BossFollow = true;
    /// <summary>
    /// Scales fScreenBuffer for the second stripe row: 150 × 2.25 = 337.5 units in from the base
    /// row. It is read only while InitiatePaths runs, so changing it afterwards does not move
    /// stripes that are already built.
    /// </summary>
    private static float DistanceMultiplier = 2.25f;
    /// <summary>
    /// Selects DOSpiral instead of DOPath for dancers in DoDance. GetDanceType resets it to false.
    /// </summary>
    private static bool IsSpiral = false;



    private static int random = 0;
	/// <summary>
	/// The static path arrays are filled here, so DanceMonkeyDance must not run before some
	/// instance has started. Each started instance rebuilds them from the current Globals values.
	/// </summary>
	void Start ()
    {
        InitiatePaths();
	}

    private void InitiatePaths()
    {
        // The Edges paths use four hub points at x = ±170 and y = 760 or 1100. Each path visits a
        // hub, goes out to a screen corner or side point, returns to the hub, then moves on to the
        // next hub, for 13 points in all.
        float CornerOffset = -170;
        // Edges[1] to Edges[3] are the same closed tour as Edges[0], rotated to start at hubs
        // (170, 760), (-170, 760) and (-170, 1100). Each dancer therefore starts at its own hub
        // while all follow the same loop, and first equals last so Restart has no jump.
        float TopMiddle = 170;
        // Borders 0 to 3 are two-point segments along the right side, the ScreenCenter row, the
        // left side and the top. With Yoyo, each dancer sweeps its own edge back and forth.
        float height = 760;
        // CircularPaths 0 to 3 are one circle of radius 520 around (0, 900), started at 0, 90, 180
        // and 270 degrees, so four dancers sit a quarter turn apart. The Spirals entries and every
        // entry 4 except the stripes hold a single point, which the approach move in DoDance
        // already reaches.
        float MidTop = 1100;

        //Entire Screen Border
        Edges[0] = new Vector3[] {new Vector3( TopMiddle, MidTop),
                        new Vector3(Globals.ScreenSize.x - fScreenBuffer, Globals.ScreenSize.y- fScreenBuffer),
                        new Vector3(TopMiddle, MidTop),
                        new Vector3( TopMiddle, height),
                        new Vector3( Globals.ScreenSize.x - fScreenBuffer, Globals.ScreenCenter + fScreenBuffer),
                        new Vector3( TopMiddle, height),
                        new Vector3(CornerOffset, height),
                        new Vector3(-1* Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenCenter + fScreenBuffer),
                        new Vector3(CornerOffset, height),
                        new Vector3(CornerOffset, MidTop),
                        new Vector3(-1*Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenSize.y - fScreenBuffer),
                        new Vector3(CornerOffset, MidTop),
                        new Vector3( TopMiddle, MidTop)};

        //Interior Border Top Right
        Edges[1] = new Vector3[]{    new Vector3( TopMiddle, height),
                        new Vector3( Globals.ScreenSize.x - fScreenBuffer, Globals.ScreenCenter + fScreenBuffer),
                        new Vector3( TopMiddle, height),
                        new Vector3(CornerOffset, height),
                        new Vector3(-1*Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenCenter + fScreenBuffer),
                        new Vector3(CornerOffset, height),
                        new Vector3(CornerOffset, MidTop),
                        new Vector3(-1*Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenSize.y - fScreenBuffer),
                        new Vector3(CornerOffset, MidTop),
                        new Vector3( TopMiddle, MidTop),
                        new Vector3(Globals.ScreenSize.x - fScreenBuffer, Globals.ScreenSize.y- fScreenBuffer),
                        new Vector3( TopMiddle, MidTop),
                        new Vector3( TopMiddle, height)};

        //Interior Border Top Left
        Edges[2] = new Vector3[]{    new Vector3(CornerOffset, height),
                        new Vector3(-1*Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenCenter + fScreenBuffer),
                        new Vector3(CornerOffset, height),
                        new Vector3(CornerOffset, MidTop),
                        new Vector3(-1*Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenSize.y - fScreenBuffer),
                        new Vector3(CornerOffset, MidTop),
                        new Vector3( TopMiddle, MidTop),
                        new Vector3(Globals.ScreenSize.x - fScreenBuffer, Globals.ScreenSize.y- fScreenBuffer),
                        new Vector3( TopMiddle, MidTop),
                        new Vector3( TopMiddle, height),
                        new Vector3(Globals.ScreenSize.x - fScreenBuffer, Globals.ScreenCenter + fScreenBuffer),
                        new Vector3( TopMiddle, height),
                        new Vector3(CornerOffset, height)};

        //Interior Border Bot Right
        Edges[3] = new Vector3[] {    new Vector3(CornerOffset, MidTop),
                            new Vector3(-1*Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenSize.y - fScreenBuffer),
                            new Vector3(CornerOffset, MidTop),
                            new Vector3( TopMiddle, MidTop),
                            new Vector3(Globals.ScreenSize.x- fScreenBuffer, Globals.ScreenSize.y- fScreenBuffer),
                            new Vector3( TopMiddle, MidTop),
                            new Vector3( TopMiddle, height),
                            new Vector3(Globals.ScreenSize.x - fScreenBuffer, Globals.ScreenCenter + fScreenBuffer),
                            new Vector3( TopMiddle, height),
                            new Vector3(CornerOffset, height),
                            new Vector3(-1*Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenCenter + fScreenBuffer),
                            new Vector3(CornerOffset, height),
                            new Vector3(CornerOffset, MidTop)};

        //Middle Not seen jelly
        Edges[4] = new Vector3[] { new Vector3(  0, Globals.ScreenSize.y- fScreenBuffer) };

        //===============================================================================================
        //Left Bot Circle
        Spirals[0] = new Vector3[] {new Vector3(-1* Globals.ScreenSize.x + fScreenBuffer * 2, Globals.ScreenSize.y - fScreenBuffer * 2)};

        //Left Top Circle
        Spirals[1] = new Vector3[] {new Vector3(-1* Globals.ScreenSize.x + fScreenBuffer * 2, Globals.ScreenCenter + fScreenBuffer * 2)};

        //Right Top Circle
        Spirals[2] = new Vector3[] { new Vector3(Globals.ScreenSize.x - fScreenBuffer * 2, Globals.ScreenCenter + fScreenBuffer * 2)};

        //Right Bot Circle
        Spirals[3] = new Vector3[] {new Vector3(Globals.ScreenSize.x- fScreenBuffer * 2, Globals.ScreenSize.y - fScreenBuffer * 2)};

        //Middle Not seen jelly
        Spirals[4] = new Vector3[] {new Vector3( 0,Globals.ScreenSize.y - fScreenBuffer)};

        //Circular Path 0
        CircularPaths[0] = RandomCircle(new Vector3(0, 900, 0), 520, 10, 0);

        //Circular Path 1
        CircularPaths[1] = RandomCircle(new Vector3(0, 900, 0), 520, 10, 90);

        //Circular Path 2
        CircularPaths[2] = RandomCircle(new Vector3(0, 900, 0), 520, 10, 180);

        //Circular Path 3
        CircularPaths[3] = RandomCircle(new Vector3(0, 900, 0), 520, 10, 270);

        //Circular Path 4
        CircularPaths[4] = new Vector3[]{ new Vector3(  0, Globals.ScreenSize.y/2 + fScreenBuffer) };

        //===============================================================================================
        //Borders
        //Top Right
        Borders[0] = new Vector3[] {    new Vector3(Globals.ScreenSize.x- fScreenBuffer, Globals.ScreenCenter + fScreenBuffer),
                               new Vector3(Globals.ScreenSize.x- fScreenBuffer, Globals.ScreenSize.y- fScreenBuffer)};

        //Bottom Edge
        Borders[1] = new Vector3[] {    new Vector3(-1 * Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenCenter + fScreenBuffer),
                               new Vector3(Globals.ScreenSize.x - fScreenBuffer, Globals.ScreenCenter + fScreenBuffer)};

        //Top Left
        Borders[2] = new Vector3[] {    new Vector3(-1 * Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenSize.y - fScreenBuffer),
                               new Vector3(-1 * Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenCenter + fScreenBuffer)};

        //Top Edge
        Borders[3] = new Vector3[] {    new Vector3(Globals.ScreenSize.x- fScreenBuffer, Globals.ScreenSize.y - fScreenBuffer),
                               new Vector3(-1 * Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenSize.y - fScreenBuffer)};

        //Middle Not seen jelly
        Borders[4] = new Vector3[] {new Vector3(  0, Globals.ScreenSize.y/2 + fScreenBuffer)};

        //===============================================================================================
        //Horizontal Stripes
        HorizontalStripes[0] = new Vector3[] {    new Vector3(-1* Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenCenter + fScreenBuffer),
                               new Vector3(Globals.ScreenSize.x- fScreenBuffer, Globals.ScreenCenter + fScreenBuffer)};

        // Second stripe runs right to left at ScreenCenter + 337.5, opposite in direction to
        // stripe 0.
        HorizontalStripes[1] = new Vector3[] {    new Vector3(Globals.ScreenSize.x- fScreenBuffer, Globals.ScreenCenter + (fScreenBuffer * DistanceMultiplier)),
                               new Vector3(-1 * Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenCenter + (fScreenBuffer * DistanceMultiplier))};

        // Top stripe at ScreenSize.y - 150, running left to right.
        HorizontalStripes[2] = new Vector3[] {    new Vector3(-1* Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenSize.y- fScreenBuffer),
                               new Vector3(Globals.ScreenSize.x- fScreenBuffer, Globals.ScreenSize.y- fScreenBuffer)};

        // Runs right to left at ScreenSize.y - 337.5, mirroring stripe 1 from the top side.
        HorizontalStripes[3] = new Vector3[] {    new Vector3(Globals.ScreenSize.x- fScreenBuffer, Globals.ScreenSize.y - (fScreenBuffer * DistanceMultiplier)),
                               new Vector3(-1 * Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenSize.y- (fScreenBuffer * DistanceMultiplier))};

        //Middle Not seen jelly
        HorizontalStripes[4] = new Vector3[] {  new Vector3( -1* Globals.ScreenSize.x + fScreenBuffer, Globals.ScreenSize.y/2 + fScreenBuffer),
                                        new Vector3( Globals.ScreenSize.x - fScreenBuffer, Globals.ScreenSize.y/2 + fScreenBuffer)};

        // Snake and vertical stripes use their own insets and read none of the paths built above,
        // so their order here does not matter.
        InitiateSnakePath();
        InitiateVerticleStripes();
    }

    /// <summary>
    /// Builds the SNAKE paths inside a rectangle inset 115 units, with x from -Corner.x to Corner.x
    /// and y between TopMiddle and Corner.y. Every path ends on its first point, so a Restart loop
    /// has no jump.
    /// </summary>
    private void InitiateSnakePath()
    {
        float CornerOffset = 115;
        Vector3 Corner = new Vector3(Globals.ScreenSize.x - CornerOffset, Globals.ScreenSize.y - CornerOffset);
        // One quarter of the inset width, since Corner.x * 2 is the full span. Dancers 1 to 3
        // start one, two and three quarters along the top row. If ScreenSize.x were 540, Corner.x
        // would be 425, the step 212.5, and the starts -212.5, 0 and 212.5.
        float subScreen = Corner.x * 2 / 4;
        float subScreen2 = subScreen;
        float TopMiddle = Globals.ScreenCenter + CornerOffset;

        // Shared core of every snake path: left top, right top, left middle, right middle, back to
        // left top, down the left side, across to right top, down the right side, and home.
        Snake[0] = new Vector3[]{ new Vector3(Corner.x * -1, Corner.y),//left top
                                    new Vector3(Corner.x, Corner.y), //right top
                                    new Vector3(-1* Corner.x, TopMiddle), //left middle
                                    new Vector3(Corner.x, TopMiddle), //right middle
                                    new Vector3(Corner.x * -1, Corner.y), //left top
                                    new Vector3(Corner.x * -1, TopMiddle), //left middle
                                    new Vector3(Corner.x, Corner.y),//right top
                                    new Vector3(Corner.x, TopMiddle),//right middle
                        new Vector3(Corner.x * -1, Corner.y)}; //left top

        // Dancer 1 starts a quarter of the way along the top row and walks right through (0,
        // Corner.y) into the shared zigzag. At the end it returns to its start.
        Snake[1] = new Vector3[]{   new Vector3(Corner.x * -1 + subScreen2, Corner.y),//left
                                    new Vector3(0, Corner.y), //right top
                                    new Vector3(Corner.x, Corner.y), //right top
                                    new Vector3(-1* Corner.x, TopMiddle), //left middle
                                    new Vector3(Corner.x, TopMiddle), //right middle
                                    new Vector3(Corner.x * -1, Corner.y), //left top
                                    new Vector3(Corner.x * -1, TopMiddle), //left middle
                                    new Vector3(Corner.x, Corner.y),//right top
                                    new Vector3(Corner.x, TopMiddle),//right middle
                                    new Vector3(Corner.x * -1, Corner.y), //left top
                        new Vector3(Corner.x * -1 + subScreen2, Corner.y) }; //left 

        // Adding one quarter each time gives the starting x for the next dancer.
        subScreen2 += subScreen;

        // Starts at x = 0, halfway along the top row, then joins the zigzag at right top.
        Snake[2] = new Vector3[]{   new Vector3(Corner.x * -1 + subScreen2, Corner.y), //left bottom
                                    new Vector3(Corner.x, Corner.y), //right top
                                    new Vector3(-1* Corner.x, TopMiddle), //left middle
                                    new Vector3(Corner.x, TopMiddle), //right middle
                                    new Vector3(Corner.x * -1, Corner.y), //left top
                                    new Vector3(Corner.x * -1, TopMiddle), //left middle
                                    new Vector3(Corner.x, Corner.y),//right top
                                    new Vector3(Corner.x, TopMiddle),//right middle
                                    new Vector3(Corner.x * -1, Corner.y), //left top
                        new Vector3(Corner.x * -1 + subScreen2, Corner.y)}; //left bottom

        subScreen2 += subScreen;

        Snake[3] = new Vector3[]{   new Vector3(Corner.x * -1 + subScreen2, Corner.y), //left bottom
                                    new Vector3(Corner.x, Corner.y), //right top
                                    new Vector3(-1* Corner.x, TopMiddle), //left middle
                                    new Vector3(Corner.x, TopMiddle), //right middle
                                    new Vector3(Corner.x * -1, Corner.y), //left top
                                    new Vector3(Corner.x * -1, TopMiddle), //left middle
                                    new Vector3(Corner.x, Corner.y),//right top
                                    new Vector3(Corner.x, TopMiddle),//right middle
                                    new Vector3(Corner.x * -1, Corner.y), //left top
                        new Vector3(Corner.x * -1 + subScreen2, Corner.y) }; //left bottom

        subScreen2 += subScreen;

        // Path 4 belongs to the boss: the same zigzag started at right top. The boss loops it
        // because SNAKE sets BossFollow to false.
        Snake[4] = new Vector3[]{   new Vector3(Corner.x, Corner.y), //right bottom
                                    new Vector3(-1* Corner.x, TopMiddle), //left middle
                                    new Vector3(Corner.x, TopMiddle), //right middle
                                    new Vector3(Corner.x * -1, Corner.y), //left top
                                    new Vector3(Corner.x * -1, TopMiddle), //left middle
                                    new Vector3(Corner.x, Corner.y), //right bottom
                                    new Vector3(Corner.x, TopMiddle),//right middle
                                    new Vector3(Corner.x * -1, Corner.y), //left top
                        new Vector3(Corner.x, Corner.y) }; //right bottom
    }

    /// <summary>
    /// Builds five vertical segments between BotMiddle and BottomLeft.y at evenly spaced x
    /// positions. Consecutive segments alternate direction.
    /// </summary>
    private void InitiateVerticleStripes()
    {
        Vector3 BottomLeft = new Vector3(Globals.ScreenSize.x - fScreenBuffer, Globals.ScreenSize.y - fScreenBuffer);
        // One quarter of the span, so the five x positions are -BottomLeft.x + k × subScreen for k
        // = 0 to 4. The last lands on +BottomLeft.x.
        float subScreen = BottomLeft.x * 2 / 4;
        float subScreen2 = subScreen;
        float TopMiddle = 100;
        float BotMiddle = Globals.ScreenCenter + TopMiddle;

        VerticleStripes[0] = new Vector3[]{ new Vector3(-1 * BottomLeft.x , BottomLeft.y),//left bottom
                                    new Vector3(-1 * BottomLeft.x , BotMiddle)}; //left middle

        VerticleStripes[1] = new Vector3[]{ new Vector3(-1 * BottomLeft.x + subScreen2, BotMiddle),//left middle
                                    new Vector3(-1 * BottomLeft.x + subScreen2 , BottomLeft.y)}; //left bottom

        subScreen2 += subScreen;

        VerticleStripes[2] = new Vector3[]{ new Vector3(-1 * BottomLeft.x + subScreen2 , BottomLeft.y), //left bottom
                                    new Vector3(-1 * BottomLeft.x + subScreen2, BotMiddle)}; //left middle

        subScreen2 += subScreen;

        VerticleStripes[3] = new Vector3[]{ new Vector3(-1 * BottomLeft.x + subScreen2,BotMiddle), //left middle
                                    new Vector3(-1 * BottomLeft.x + subScreen2 , BottomLeft.y)}; //left bottom

        subScreen2 += subScreen;

        VerticleStripes[4] = new Vector3[]{ new Vector3(-1 * BottomLeft.x + subScreen2 , BottomLeft.y), //left bottom
                                    new Vector3(-1 * BottomLeft.x + subScreen2 , BotMiddle)}; //left middle

    }
    /// <summary>
    /// Samples a circle clockwise from the top: angle 0 gives (center.x, center.y + radius) because
    /// x uses sin and y uses cos. With degreeJump 10 the loop yields 37 points, the last equal to
    /// the first. For center (0, 900), radius 520 and start 90, the first point is (520, 900).
    /// degreeJump must be positive or the loop never ends.
    /// </summary>
    public static Vector3[] RandomCircle(Vector3 center, float radius, float degreeJump, float startDegree)
    {
        List<Vector3> lPoints = new List<Vector3>();
        Vector3 pos = Vector3.zero;
        for (float ang = startDegree; ang <= startDegree + CIRCLE_DEGREES; ang += degreeJump)
        {
            pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
            pos.y = center.y + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
            lPoints.Add(new Vector3(pos.x, pos.y, 0));
        }
        return lPoints.ToArray();
    }

    /// <summary>
    /// Greedy matching: each point in turn takes the nearest enemy still unassigned, so earlier
    /// points get first pick. With fewer enemies than points, the points after the last enemy stay
    /// unmatched. An empty Dancers list throws at Dancers[0].
    /// </summary>
    private static Dictionary<GameObject,int> MatchClosestEnemyToPoint(List<GameObject> Dancers, Vector3[] Points)
    {
        // Starting candidate for the first point. The inner loop replaces it only with a strictly
        // closer unmatched enemy, so on a tie the earlier candidate stays.
        GameObject ReturnTarget = Dancers[0];
        List<GameObject> Unmatched = new List<GameObject>(Dancers);

        Dictionary<GameObject,int> Matches = new Dictionary<GameObject, int>();

        int i = 0;
        foreach (Vector3 vMatch in Points)
        {
            foreach (GameObject go in Unmatched)
            {
                if( Vector3.Distance( vMatch, go.transform.position ) < Vector3.Distance(ReturnTarget.transform.position, vMatch))
                {
                    ReturnTarget = go;
                }
            }

            // The candidate always comes from Unmatched and is removed right after, so one enemy
            // is not matched to two points.
            Matches.Add(ReturnTarget,i);
            Unmatched.Remove(ReturnTarget);

            // Once Unmatched is empty every enemy has its point, and the points left stay unmatched.
            if (Unmatched.Count > 0)
            {
                ReturnTarget = Unmatched[0];
            }
            else
            {
                break;
            }
            // i stays equal to the index of vMatch, because the break above leaves before the
            // increment.
            i++;
        }
        return Matches;
    }

    public static void Chase(List<GameObject> alDancers, GameObject goBoss)
    {

    }

    /// <summary>
    /// Compares only r, g and b, ignoring alpha, against ColorManager.JellyColors 0 to 4 in order;
    /// the first match wins. Besides returning the type, it sets the static DanceSpeed,
    /// DanceLoopType and BossFollow that DoDance reads.
    /// </summary>
    public static DANCE_TYPES GetDanceType(Color32 color)
    {
        // A color matching none of the five returns CIRCULAR. DanceSpeed, DanceLoopType and
        // BossFollow then keep whatever the previous call left.
        DANCE_TYPES ReturnDance = DANCE_TYPES.CIRCULAR;
        IsSpiral = false;
        // Reset on every call; only the EDGES branch overrides it.
        FBossSpeed = 2.6f;

        //Snake
        if (color.r == ColorManager.JellyColors[0].r && color.g == ColorManager.JellyColors[0].g && color.b == ColorManager.JellyColors[0].b)
        {
            ReturnDance = DANCE_TYPES.SNAKE;
            DanceSpeed = 9.9f;
            DanceLoopType = LoopType.Restart;
            BossFollow = false;
        }
        //Circular
        else if (color.r == ColorManager.JellyColors[1].r && color.g == ColorManager.JellyColors[1].g && color.b == ColorManager.JellyColors[1].b)
        {
            ReturnDance = DANCE_TYPES.CIRCULAR;
            DanceLoopType = LoopType.Restart;
            DanceSpeed = 7.6f;
            BossFollow = true;
        }
        //Stripes
        else if (color.r == ColorManager.JellyColors[2].r && color.g == ColorManager.JellyColors[2].g && color.b == ColorManager.JellyColors[2].b)
        {
            ReturnDance = DANCE_TYPES.STRIPES;
            // Stripes are two-point segments, so Yoyo sweeps each one back and forth at 2.5
            // seconds per pass.
            DanceSpeed = 2.5f;
            DanceLoopType = LoopType.Yoyo;
            BossFollow = false;
        }
        //Edges
        else if (color.r == ColorManager.JellyColors[3].r && color.g == ColorManager.JellyColors[3].g && color.b == ColorManager.JellyColors[3].b)
        {
            ReturnDance = DANCE_TYPES.EDGES;
            DanceLoopType = LoopType.Restart;
            // Eleven seconds for one lap of the 13-point Edges tour.
            DanceSpeed = 11;
            BossFollow = true;
            FBossSpeed = 2f;
        }
        //Borders
        else if (color.r == ColorManager.JellyColors[4].r && color.g == ColorManager.JellyColors[4].g && color.b == ColorManager.JellyColors[4].b)
        {
            ReturnDance = DANCE_TYPES.BORDERS;
            DanceLoopType = LoopType.Yoyo;
            DanceSpeed = 2.5f;
            BossFollow = true;
        }

        return ReturnDance;
    }

    /// <summary>
    /// Routes the chosen type to its path set; a value outside the enum leaves the list empty. The
    /// returned list holds only the dancers' sequences, while the boss's sequence is stored on its
    /// EnemyController.
    /// </summary>
    public static List<Sequence> DanceMonkeyDance(List<GameObject> alDancers, GameObject goBoss, DANCE_TYPES Dance)
    {
        List<Sequence> Sequences = new List<Sequence>();

        switch (Dance)
        {
            case DANCE_TYPES.CIRCULAR:
                Sequences = DoDance(alDancers, goBoss, CircularPaths);
                break;
            case DANCE_TYPES.STRIPES:
                Sequences = DoDance(alDancers, goBoss, HorizontalStripes);
                break;
            case DANCE_TYPES.BORDERS:
                Sequences = DoDance(alDancers, goBoss, Borders);
                break;
            case DANCE_TYPES.EDGES:
                Sequences = DoDance(alDancers, goBoss, Edges);
                break;
            case DANCE_TYPES.SPIRAL:
                Sequences = DoDance(alDancers, goBoss, Spirals);
                break;
            case DANCE_TYPES.SNAKE:
                Sequences = DoDance(alDancers, goBoss, Snake);
                break;
            default:
                break;
        }

        return Sequences;
    }

    /// <summary>
    /// Every dancer and the boss get a sequence that first moves them over 2.5 seconds to the start
    /// of their path, then loops that path. It needs at least one dancer, since matching reads
    /// alDancers[0], and five non-empty entries in DanceLocations.
    /// </summary>
    private static List<Sequence> DoDance(List<GameObject> alDancers, GameObject goBoss, Vector3[][] DanceLocations)
    {
        List<Sequence> Sequences = new List<Sequence>();
      
        Sequence mySequence = DOTween.Sequence();

        //Boss Dance
        Dictionary<GameObject, int> DancerMatchedEdges;
        int posIndex = 0;
        // Only entries 0 to 3 are offered to dancers, so at most four get distinct paths; entry 4
        // is kept for the boss.
        Vector3[] StartPoints = new Vector3[] { DanceLocations[0][0], DanceLocations[1][0], DanceLocations[2][0], DanceLocations[3][0] };
        DancerMatchedEdges = MatchClosestEnemyToPoint(alDancers, StartPoints);

        QUADETRA.QUADETRAEventerBus.EventerBus.Instance.FireEventer(new DanceStoppedEventer(true));
        // The boss always moves first to the first point of path 4, over the same 2.5 seconds as
        // the dancers.
        mySequence.Append(goBoss.transform.DOLocalMove(DanceLocations[4][0], 2.5f, false));
        
        if (BossFollow)
        {
            // The sequence then holds only the move, so this callback runs after 2.5 seconds. The
            // Player is looked up at that moment, not when DoDance is called.
            mySequence.OnComplete(() =>
            {
                goBoss.GetComponent<FollowTarget>().Follow(GameObject.FindGameObjectWithTag("Player"), FBossSpeed);
            });
        }
        else
        {
            // The looping tween is appended after the move, so it starts only once the boss has
            // arrived. It uses the duration and loop mode chosen by GetDanceType.
            mySequence.Append(goBoss.transform.DOPath(DanceLocations[4], DanceSpeed, PathType.Linear, PathMode.Full3D, 10).SetLoops(100000, DanceLoopType).SetEase(Ease.Linear));
        }

        mySequence.Play();
        // Stored on the boss's EnemyController rather than in the returned list.
        goBoss.GetComponent<EnemyController>().sqcDance = mySequence;

        //normal dance
        foreach (GameObject go in alDancers)
        {
            // TryGetValue sets posIndex to 0 when the dancer got no point, so every dancer beyond
            // the first four shares path 0.
            DancerMatchedEdges.TryGetValue(go, out posIndex);

            mySequence = DOTween.Sequence();

            // The approach ends on the path's first point, so the looped path starts where the
            // move stopped.
            mySequence.Append(go.transform.DOLocalMove(DanceLocations[posIndex][0], 2.5f, false));

            if(IsSpiral)
            {
                mySequence.Append(go.transform.DOSpiral(DanceSpeed, new Vector3(0, 0, 1), SpiralMode.ExpandThenContract, 0.3f, 0.1f, 10, false).SetLoops(100000, DanceLoopType).SetEase(Ease.Linear));
            }
            else
            {
                mySequence.Append(go.transform.DOPath(DanceLocations[posIndex], DanceSpeed, PathType.Linear, PathMode.Full3D, 10).SetLoops(100000, DanceLoopType).SetEase(Ease.Linear));
            }
            mySequence.Play();
            go.GetComponent<EnemyController>().sqcDance = mySequence;
            Sequences.Add(mySequence);
        }

        return Sequences;
    }
}
