/*
 * Static helpers for camera, vector, angle, random-choice and probability math. The 3D direction
 * helpers work in the XZ plane, dropping or zeroing y. Float and vector comparisons share the
 * minFloat tolerance. Probability helpers roll an integer from 0 to 99, so chances resolve in
 * whole percents.
 */
using UnityEngine;

public static class MathHelper {
	/// <summary>
    /// 计算近平面的宽高
    /// </summary>
    public static void calculateClipPlaneSize(Camera camera, float zPosInCameraSpace,
                                              out float clipPlaneHeight, out float clipPlaneWidth)
    {
        // Height is 2·z·tan(fov/2), with fov taken as the vertical angle in degrees; fov 60 at z
        // 10 gives about 11.55, and width multiplies that by aspect.
        clipPlaneHeight = Mathf.Tan(Mathf.PI / 180f * camera.fov / 2f) * zPosInCameraSpace * 2f;
        clipPlaneWidth = clipPlaneHeight * camera.aspect;
    }

    public static Vector2 geDirectionRightNormal(Vector2 direction)
    {
        // Right-hand perpendicular: (0,1) gives (1,0); a zero input stays zero after normalizing.
        return new Vector2(direction.y, -direction.x).normalized;
    }

    public static Vector3 geDirectionRightNormal(Vector3 direction)
    {
        // Same on the XZ plane with y set to 0; forward (0,0,1) gives right (1,0,0).
        return new Vector3(direction.z, 0, -direction.x).normalized;
    }

    /// <summary>
    /// 得到二维数组的一行的数据
    /// </summary>
    public static T[] get2DArrayLine<T>(T[,] twoDArray, int lineNum)
    {
        // Returns null for a null array or for a row outside the first dimension, instead of
        // throwing.
        if (twoDArray == null || lineNum < 0 || lineNum >= twoDArray.GetLength(0))
            return null;
        T[] line = new T[twoDArray.GetLength(1)];
        for ( int i = 0; i < line.Length; ++ i )
        {
            line[i] = twoDArray[lineNum, i];
        }
        return line;

    }

    /// <summary>
    /// 将大于180的角度转换为负角度
    /// </summary>
    public static float getFixedAngle(float angle)
    {
        // Only one turn is removed, so 350 becomes -10 while 180 and smaller values pass through.
        if (angle > 180)
        {
            angle -= 360f;
        }
        return angle;
    }

    private const int halfSinDataCount = 61;

    private static float[] halfSinData = new float[halfSinDataCount] { 0f, 0.03440741f, 0.07081482f, 0.109f, 0.1487408f, 0.1898148f, 0.232f, 0.2750741f, 0.3188148f, 0.363f, 0.4074074f, 0.4518148f, 0.496f, 0.5397407f, 0.5828148f, 0.625f, 0.6660741f, 0.7058148f, 0.744f, 0.7804074f, 0.8148148f, 0.847f, 0.8767408f, 0.9038148f, 0.928f, 0.9490741f, 0.9668148f, 0.981f, 0.9914074f, 0.9978148f, 1f, 0.9978148f, 0.9914074f, 0.981f, 0.9668148f, 0.9490741f, 0.928f, 0.9038148f, 0.8767408f, 0.8470001f, 0.8148147f, 0.7804074f, 0.744f, 0.7058149f, 0.666074f, 0.625f, 0.5828149f, 0.5397407f, 0.496f, 0.4518148f, 0.4074075f, 0.3629999f, 0.3188148f, 0.2750741f, 0.2320001f, 0.1898148f, 0.1487407f, 0.109f, 0.07081488f, 0.03440737f, 0f };
    public static float getHalfSinValue(float time)
    {
        // Scales time from 0..1 onto the 60 gaps of the table and truncates without interpolating,
        // so 0.5 picks entry 30; values past 1 read the last entry.
        time *= halfSinDataCount - 1;

        int index = (int)time;

        if (time > halfSinDataCount - 1)
        {
            index = halfSinDataCount - 1;
        }

        return halfSinData[index];
    }

    public static Vector3 getHitPos( Vector3 mePos, Vector3 targetPos, float speed_me, Vector3 velocity_target)
    {
        Vector3 hitPos = targetPos;
        float speed_target = velocity_target.magnitude;
        // Shooter speeds below 0.1 skip prediction and aim straight at the target, as does a
        // nearly still target below.
        if (Mathf.Abs(speed_me) >= 0.1f)
        {
            if (Mathf.Abs(speed_target) < 0.01f)
            {
                return targetPos;
            }
        
            Vector3 disDir = mePos - targetPos;
            Vector3 dir_target = velocity_target.normalized;
           
            // Holds the angle in degrees between the target's heading and the line to the shooter;
            // it is converted to radians before taking its cosine.
            float cosAngle = Vector3.Angle(disDir, dir_target);
            
            float dis = disDir.magnitude;

            // Equal speeds make the quadratic degenerate, so the linear solution is used; it has a
            // meeting point only while the target comes toward the shooter.
            if (Mathf.Abs(speed_target - speed_me) < 0.01f)
            {
                float t = dis / (2 * Mathf.Cos(cosAngle * Mathf.Deg2Rad));
                
                if (t > 0 && !float.IsInfinity(t))
                    return targetPos + t * dir_target;
                
            }
            else
            {
                // Let t be the distance the target moves and k = speed_me/speed_target, so the
                // shooter covers k·t. The law of cosines then gives (1−k²)t² − 2·dis·cosθ·t + dis²
                // = 0, and p, q and r are its coefficients.
                float p = 1 - Mathf.Pow(speed_me / speed_target, 2);
                float q = -(2 * dis * Mathf.Cos(cosAngle * Mathf.Deg2Rad));
                float r = dis * dis;
                float delta = q * q - 4 * p * r;
                if (delta >= 0)
                {
                    float x = Mathf.Sqrt(delta);
                    
                    float t1 = (-q + x) / (2 * p);
                    float t2 = (-q - x) / (2 * p);
                    
                    // The smallest non-negative root is used; if both roots are negative, t stays
                    // 1, a point one unit ahead of the target.
                    float t = 1;
                    if (t1 >= 0 && t2 >= 0)
                    {
                        if (t1 <= t2)
                        {
                            t = t1;
                        }
                        else
                        {
                            t = t2;
                        }
                    }
                    else if (t1 >= 0)
                    {
                        t = t1;
                    }
                    else if (t2 >= 0)
                    {
                        t = t2;
                    }
                    
                    return targetPos + dir_target * t;
                }
                else
                {
                    Debug.LogError("can't hit");
                }
            }
        }
        return hitPos;
    }

    /// <summary>
    /// 得到对应层数的LayerMask
    /// </summary>
    public static LayerMask getLayerMaskByLayerCount(int layerCount)
    { 
        layerCount = Mathf.Clamp(layerCount, 0, 31);
        // Mask bit for one layer: layer 8 gives 256; inputs are clamped to 0..31.
        return Mathf.RoundToInt(Mathf.Pow(2, layerCount));
    }

    /// <summary>
    /// 通过一组概率得到随机的下标
    /// </summary>
    public static int getRandomByProbalility(float[] p)
    {
        int probabilityScale = 100;

        // Draws 0..99 and walks cumulative percents. For {0.2, 0.3, 0.5}, draws 0–19 give 0 and
        // 20–49 give 1. The rest fall to the last index, whose own value is never read.
        int randomNum = UnityEngine.Random.Range(0, probabilityScale);

        int range = 0;
        for (int i = 0; i < p.Length - 1; ++i )
        {
            range += Mathf.RoundToInt(p[i] * probabilityScale);
            if (randomNum < range)
            {
                return i;
            }
        }
        return p.Length - 1;
    }

    public static int getRandomIndexByTrue(bool[] l)
    {
        int count = 0;
        for ( int i = 0; i < l.Length; ++ i )
        {
            if (l[i])
            {
                ++count;
            }
        }

        // Picks the n-th true entry uniformly; with no true entries the loop finds nothing and -1
        // is returned.
        int nIndex = UnityEngine.Random.Range(0, count);

        int trueIndex = 0;

        for (int i = 0; i < l.Length; ++i)
        {
            if ( l[i])
            {
                if (trueIndex == nIndex)
                {
                    return i;
                }
                else
                {
                    ++trueIndex;
                }
            }
        }
        return -1;
    }

    public static void getRandomNoRepeatNums(int[] result)
    {
        if (result == null)
            return;
        int n =  result.Length;
        if (n > 0)
        {
            for (int i = 0; i < n; ++i)
            {
                result[i] = i;
            }
            // Fisher–Yates shuffle of 0..n-1; Range(0, i + 1) includes i, so an element may stay
            // in place.
            for (int i = (n - 1); i > 0; --i)
            {
                int r = UnityEngine.Random.Range(0, i + 1);
                if (r != i)
                {
                    int temp = result[i];
                    result[i] = result[r];
                    result[r] = temp;
                }
            }
        }
    }

    public static int[] getRandomNoRepeatNums(int n)
    {
        // Same shuffle into a new array; an n of 0 or less gives null.
        if (n <= 0)
            return null;
        int[] result = new int[n];
        for (int i = 0; i < n; ++i)
        {
            result[i] = i;
        }
        for (int i = (n - 1); i > 0; --i)
        {
            int r = UnityEngine.Random.Range(0, i + 1);
            if (r != i)
            {
                int temp = result[i];
                result[i] = result[r];
                result[r] = temp;
            }
        }
        return result;
    }

    /// <summary>
    /// 得到矩形内的一个随机点
    /// </summary>
    public static Vector2 getRandomPosInRect(Rect rect)
    {
        float randomX = UnityEngine.Random.Range(0f, 1f);
        float randomY = UnityEngine.Random.Range(0f, 1f);
        // Lerps between each min and max edge with an independent uniform weight, so x and y are
        // each uniform across the rect.
        return new Vector2(rect.x * randomX + rect.xMax * (1 - randomX), rect.y * randomY + rect.yMax * (1 - randomY));
    }

  
    public static float getSqrDistance(Vector3 vec1, Vector3 vec2)
    {
        return (vec1 - vec2).sqrMagnitude;
    }

    public static bool isDirectionAtDirecitonRight(Vector2 me, Vector2 other)
    {
        Vector2 me_rightG = new Vector2(me.y, -me.x);
        // True when other lies on the right-hand side of me; me (0,1) with other (1,0) gives dot
        // 1.
        return Vector2.Dot(me_rightG, other) > 0;
    }

    public static bool isDirectionAtDirecitonRight(Vector3 me, Vector3 other)
    {
        // XZ version: only the x and z of both vectors are used.
        Vector2 me_rightG = new Vector2(me.z, -me.x);
        return Vector2.Dot(me_rightG, vector3To2(other)) > 0;
    }
    public const float minFloat = 0.000001f;
    public static bool isFloatEqual(float a, float b)
    {
        return Mathf.Abs(a - b) < minFloat;
    }

    public static bool isFloatZero(float a)
    {
        return Mathf.Abs(a) < minFloat;
    }

    public static bool isInRect(Rect rect, Vector2 pos)
    {
        return (pos.x >= rect.xMin && pos.x <= rect.xMax && pos.y >= rect.yMin && pos.y <= rect.yMax);
    }

    /// <summary>
    /// 矩形顶点必须是固定方向，要么顺时针，要么逆时针
    /// </summary>
    public static bool isPosInRectangle(Vector3 pos, Vector3[] vecs)
    {
        // Each edge, including the closing one from the last vertex to the first, must have pos
        // strictly on its right. This acts as an inside test for convex shapes whose vertices wind
        // with the interior on that side. A point on an edge gives false.
        for ( int i = 0; i < vecs.Length; ++ i )
        {
            if (i == vecs.Length - 1)
            {
                if ( !isDirectionAtDirecitonRight(vecs[0] - vecs[i], pos - vecs[i]))
                {
                    return false;
                }
            }
            else if (!isDirectionAtDirecitonRight(vecs[i + 1] - vecs[i], pos - vecs[i]))
            {
                return false;
            }
            
        }

        return true;
    }

    public static bool isProbabilityListAvaliable(float[] p)
    {
        if (p == null)
            return false;
        float all = 0;
        for ( int i = 0; i < p.Length; ++ i )
        {
            all += p[i];
        }
        // Lists summing below 0.1, empty lists included, are rejected.
        if (all < 0.1f)
        {
            return false;
        }
        return true;
    }

    public static bool isProbabilityTrue(float p)
    {
        int probabilityScale = 100;
        
        int randomNum = UnityEngine.Random.Range(0, probabilityScale);
        
        // Whole-percent test: p 0.3 is true for draws 0–29, 30 out of 100.
        return randomNum < (p * probabilityScale);
    }

    public static bool isTransfromAtTransformFront(Transform me, Transform other)
    {
        Vector3 disVector = other.position - me.position;
        return Vector3.Dot(disVector, me.forward) > 0;
    }

    public static bool isVector2Equal(Vector2 v1, Vector2 v2)
    {
        return (Mathf.Abs(v1.x - v2.x) < minFloat && Mathf.Abs(v1.y - v2.y) < minFloat);
    }
    public static bool isVector3Equal(Vector3 v1, Vector3 v2)
    {
        return (Mathf.Abs(v1.x - v2.x) < minFloat && Mathf.Abs(v1.y - v2.y) < minFloat && Mathf.Abs(v1.z - v2.z) < minFloat);
    }

    public static float[] lerpProbabilityList(float[] p1, float[] p2, float t)
    {
        // Output length follows p1, and p2 is indexed up to that same length.
        float []newp = new float[p1.Length];
        for ( int i = 0; i < p1.Length; ++ i )
        {
            newp[i] = Mathf.Lerp(p1[i], p2[i], t);
        }
        return newp;
    }

    /// <summary>
    /// 相对坐标转换为像素坐标
    /// </summary>
    public static Rect rectRelative2Real(Rect r)
    {
        // Turns screen fractions into pixels; x 0.5 on a 1280-wide screen becomes 640.
        return new Rect(r.x * Screen.width, r.y * Screen.height,
            r.width * Screen.width, r.height * Screen.height);
    }

    /// <summary>
    /// angle 角度
    /// </summary>
    public static Vector2 rotateDirection(Vector2 direction, float angle)
    {
        angle *= Mathf.Deg2Rad;
        // Positive angles turn clockwise in the x-y plane: (0,1) at 90 becomes (1,0).
        float cos = Mathf.Cos(-angle), sin = Mathf.Sin(-angle);
        return new Vector2(direction.x * cos - direction.y * sin,
            direction.x * sin + direction.y * cos);
    }

    public static Vector3 rotateDirection(Vector3 direction, float angle)
    {
        angle *= Mathf.Deg2Rad;
        // On the XZ plane, +90 turns forward (0,0,1) into right (1,0,0), like a positive turn
        // about Unity's y axis.
        float cos = Mathf.Cos(-angle), sin = Mathf.Sin(-angle);
        return new Vector3(direction.x * cos - direction.z * sin, 0,
            direction.x * sin + direction.z * cos);
    }

    public static Vector2 scaleRange(Vector2 range, float scale)
    {
        // Scales the half-width about the midpoint: (2,6) by 2 gives (0,8), low to high for any
        // positive scale.
        float mid = (range.x + range.y) * 0.5f;
        float halfDis = Mathf.Abs(range.y - mid);
        return new Vector2(mid - scale * halfDis, mid + scale * halfDis);
    }

    public static Color setAlpha(Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }

    /// <summary>
    /// Extension method, callable as v.setX(x); setY and setZ take the vector as a plain argument.
    /// </summary>
    public static Vector3 setX(this Vector3 vec3, float x)
    {
        return new Vector3(x, vec3.y, vec3.z);
    }

    public static Vector3 setY(Vector3 vec3, float y)
    {
        return new Vector3(vec3.x, y, vec3.z);
    }

    public static Vector3 setZ(Vector3 vec3, float z)
    {
        return new Vector3(vec3.x, vec3.y, z);
    }

    public static Vector3[] vector2ArrayTo3(Vector2[] vec2s)
    {
        Vector3[] vec3s = new Vector3[vec2s.Length];
        for (int i = 0; i < vec2s.Length; ++i)
        {
            vec3s[i] = vector2To3(vec2s[i]);
        }
        return vec3s;
    }

    public static Vector3 vector2To3(Vector2 vec2)
    {
        return new Vector3(vec2.x, 0, vec2.y);
    }

    public static Vector2 vector3To2(Vector3 vec3)
    {
        return new Vector2(vec3.x, vec3.z);
    }

    public static LayerMask everythingLayer
    {
        // All 32 bits are set, so every layer is included.
        get { return (LayerMask)(~0); }
    }

    public static LayerMask nothingLayer
    {
        get { return (LayerMask)(0); }
    }
}
