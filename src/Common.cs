/*
 * Static helpers shared by the game: screen-to-world raycasts, touch and mouse input polling, 2D
 * and 3D geometry tests, Bezier and Hermite curves, weighted random picks, array shuffling, and
 * effect objects kept in arrays the caller owns. No state is kept between calls. Every result
 * comes from the arguments, from Unity's static Input, Screen, Time and Physics, or from arrays
 * passed in by the caller. Input helpers look at touch 0 before mouse button 0.
 */
using System;
using UnityEngine;

//共通
public static class Common
{
    //バイブレーション
    public static void Vibrate ()
    {
    }

    public static void GarbageCollection()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
 
    /// <summary>
    /// Casts a ray through screen point pos and returns the hit with tag tagStr (any hit when
    /// tagStr is empty) that has the smallest world z, or null when nothing matches.
    /// Physics.RaycastAll gives hits in no set order, so the first loop only finds a starting
    /// candidate and the second loop compares z across the remaining hits.
    /// </summary>
    public static GameObject RaycastNearObject(Camera cam, Vector3 pos, float distance, string tagStr, int layerMask)
    {
        int count = 0;
        GameObject target = null;
        RaycastHit[] hits;
        Ray ray = cam.ScreenPointToRay(pos);
        hits = Physics.RaycastAll(ray, distance, layerMask);
 
        //一番最初に見つかったものを拾う
        if (hits.Length > 0)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                // count ends one past the index of the first match, so the second loop starts just
                // after it; a first match at index 2 leaves count at 3.
                count++;
                if (( hits[i].transform.tag == tagStr )||(tagStr == string.Empty))
                {
                    target = hits[i].transform.gameObject;
                    break;
                }
            }
        }
 
        //Nullオブジェクトのチェック
        if (target == null)
        {
            return target;
        }
 
        //一番手前のオブジェクトを見つける
        for (int i = count; i < hits.Length; i++)
        {
            if (((hits[i].transform.tag == tagStr) || (tagStr == string.Empty)))
            {
                // World z decides, not hit distance. On equal z the earlier hit is kept.
                if (target.transform.position.z > hits[i].transform.position.z)
                {
                    target = hits[i].transform.gameObject;
                }
            }
        }
 
        return target;
    }
 
    //線分間の最短点算出
    public static Vector3 PointSegmentPosition(Vector3 pos, Vector3 seg1, Vector3 seg2)
    {
        float dist;
 
        Vector3 segVec = seg2 - seg1;
        Vector3 vec = pos - seg1;
 
        // Projects pos onto the line through seg1 and seg2. dist is the fraction along segVec and
        // is not clamped, so the result can fall outside the segment. Example: pos (1,1,0), seg1
        // at the origin and seg2 (2,0,0) give dot 2, squared length 4, dist 0.5 and result
        // (1,0,0).
        dist = Vector3.Dot(segVec, vec) / (segVec.x * segVec.x + segVec.y * segVec.y + segVec.z * segVec.z);
 
        Vector3 result = segVec * dist;
        result += seg1;
 
        return result;
    }
 
    /// <summary>
    /// Returns 1 when pos1 is on the side of the plane through pos2 that normal points toward, and
    /// 0 on the other side. A point on the plane (dot 0) also returns 1.
    /// </summary>
    public static int PointPolySide(Vector3 pos1, Vector3 pos2, Vector3 normal)
    {
        float dist = 0;
        Vector3 segVec = Vector3.zero;
        segVec = pos1 - pos2;
 
        dist = Vector3.Dot(segVec, normal);
 
        if (dist > 0)
        {
            return 1;
        }
        else if (dist < 0)
        {
            return 0;
        }
        return 1;
    }
 
    public static float PointLineSideFloat(Vector3 pos, Vector3 seg1, Vector3 seg2)
    {
        Vector3 result = Vector3.zero;
        Vector3 segVec = Vector3.zero;
        Vector3 vec = Vector3.zero;
 
        segVec = (seg2 - seg1);
        vec = (pos - seg1);
        // The magnitude of this cross product is the segment length times the distance of pos from
        // the line. It tells nothing about which side pos is on.
        result = Vector3.Cross(segVec, vec);
        return result.magnitude;
    }
 
    //線分の外積から左右判定
    public static int PointLineSide(Vector3 pos, Vector3 seg1, Vector3 seg2)
    {
        Vector3 result = Vector3.zero;
        Vector3 segVec = Vector3.zero;
        Vector3 vec = Vector3.zero;
 
        segVec = (seg2 - seg1);
        vec = (pos - seg1);
        result = Vector3.Cross(segVec, vec);
        // Only z of the cross product is read, so this is a side test in the xy plane. Example:
        // seg (0,0)→(1,0) and pos (0,1) give z = 1 and return 1. A point on the line also returns
        // 1, and a negative z returns 0.
        if (result.z >= 0.0f)
        {
            return 1;
        }
        else if (result.z <= 0.0f)
        {
            return 0;
        }
        return 1;
    }
 
    //交点計算
    //線分v1v2と線分v3v4の交点を計算する
    public static bool CalcIntersectionPoint(Vector3 posA, Vector3 posB, Vector3 posC, Vector3 posD, ref Vector3 cross)
    {
        //z方向は使用しない
        float d = (posB.x - posA.x) * (posD.y - posC.y) - (posB.y - posA.y) * (posD.x - posC.x);
        // d is the 2D cross of AB and CD. Zero means the lines are parallel or collinear, and the
        // method returns false without writing cross.
        if (d == 0)
        {
            return false;
        }
 
        Vector3 vec = posC - posA;
        float t = ((posD.y - posC.y) * vec.x - (posD.x - posC.x) * vec.y) / d;
        float u = ((posB.y - posA.y) * vec.x - (posB.x - posA.x) * vec.y) / d;
        // t is the position along AB and u the position along CD. Both must be in 0..1 for the
        // segments to meet. Example: A(0,0), B(2,0), C(1,-1), D(1,1) give d 4, t 0.5, u 0.5 and
        // cross (1,0,0).
        if (t < 0 || t > 1 || u < 0 || u > 1)
        {
            return false;
        }
 
        cross = posA + (posB - posA) * t;
        cross.z = 0;
        return true;
 
    }
 
    //平面に対してのワールド上方を割り出す算出
    public static Vector3 GetWorldUpper(Vector3 pos, Vector3 center, Vector3 v1)
    {
        // Returns the unit vector from the closest point on the axis (through center, along v1) to
        // pos, which is the direction perpendicular to that axis toward pos.
        Vector3 upper = Vector3.zero;
        Vector3 v1Up = Vector3.zero;
        Vector3 segMiddle = Vector3.zero;
        Vector3 surface = Vector3.zero;
 
        upper = center;
        v1Up = upper;
        v1Up += v1;
        segMiddle = PointSegmentPosition(pos, upper, v1Up);
        surface = (pos - segMiddle);
        surface = Vector3.Normalize(surface);
        return surface;
    }
 
    //平面に対してのワールド前方を割り割り出す
    public static Vector3 GetWorldFoward(Vector3 upper, Vector3 center, Vector3 v1)
    {
        Vector3 v1Fowerd = Vector3.zero;
 
        v1Fowerd = center;
        v1Fowerd += v1;
        // Cross of v1 with upper. It is not normalized, unlike the forward vector built in
        // GetCalcUpper.
        return Vector3.Cross((v1Fowerd - center), upper);
    }
 
    /// <summary>
    /// The axis is always world x through center. Example: center at the origin and pos (0,2,0)
    /// give upper (0,1,0) and forward (0,0,1). With centerDisable, pos and center are ignored and
    /// world up and forward are returned. The method always returns true.
    /// </summary>
    public static bool GetCalcUpper(Vector3 pos, Vector3 center, bool centerDisable, ref Vector3 ref_upper, ref Vector3 ref_forward)
    {
        Vector3 v1 = Vector3.zero;
        Vector3 v1Up = Vector3.zero;
 
        Vector3 upper = Vector3.up;
        Vector3 foward = Vector3.forward;
 
        v1.x = 1.0f;
 
        if (centerDisable)
        {
            //ずれないように無理矢理値で転ばす
            upper = Vector3.up;
            foward = Vector3.forward;
        }
        else
        {
            upper = GetWorldUpper(pos, center, v1);
            v1Up = center;
            v1Up += v1;
            foward = Vector3.Cross((v1Up - center), upper);
            foward = Vector3.Normalize(foward);
        }
 
        ref_upper = upper;
        ref_forward = foward;
 
        return true;
    }
 
    public static void ArrayShuffle(ref int[] array)
    {
        if (array == null)
        {
            return;
        }
        if (array.Length <= 1)
        {
            return;
        }
 
        //#### Fisher-Yates
        for (int i = 0; i < array.Length - 1; ++i)
        {
            // With int arguments Random.Range excludes the max, so r is 0..Length-1-i and element
            // i swaps with itself or a later element. With Length 3, i 0 draws from indices 0..2
            // and i 1 from 1..2.
            int r = UnityEngine.Random.Range(0, array.Length - i);
            int tmp = array[i];
            array[i] = array[i + r];
            array[i + r] = tmp;
        }
    }
 
    /// <summary>
    /// Returns an index chosen with probability in proportion to its weight in data. A length of -1
    /// means the whole array, and a length of 0 returns -1.
    /// </summary>
    public static int Dice(int[] data, int length)
    {
        int result = 0;
        if (length == -1)
        {
            length = data.Length;
        }
        for (int i = 0;i < length;i ++)
        {
            result += data[i];
        }
 
        // The float Random.Range includes 1, so r can equal the total; the last entry then catches
        // it through the i >= length-1 test. Example: data {1,3} gives total 4. r 0 selects 0, and
        // r 2 selects 1.
        int r = (int)((double)UnityEngine.Random.Range(0f, 1.0f) * result);
        result = 0;
        int selected = -1;
 
        for (int i = 0; i < length; i++)
        {
            result += data[i];
            // Entries with weight 0 are skipped unless they are last.
            if ((result > r && data[i] > 0) || i >= length -1)
            {
                selected = i;
                break;
            }
        }
        return selected;
    }
 
    public static Vector2 UVAnimation(Vector2 v1, float mag)
    {
        v1.y += (mag * Time.deltaTime);
        // Scrolls v by mag per second and wraps it into [0,1). Example: 0.95 plus 0.1 gives 1.05
        // and then 0.05, and -0.2 gives 0.8.
        if (v1.y <= 0)
        {
            v1.y = v1.y % 1.0f;
            v1.y = 1.0f + v1.y;
        }
        if (v1.y >= 1.0f)
        {
            v1.y = v1.y % 1.0f;
        }
        return v1;
    }
 
    /*!
	 * @brief Bezier曲線
	 * @param pt ポイントの配列
	 * @param t 時間
	 */
    public static Vector3 Bezier(Vector3[] pt, float t)
    {
        Vector3 pos = Vector3.zero;
        int ptNum = pt.Length - 1;
        for (int ii = 0; ii < pt.Length; ii++)
        {
            // Bernstein form. Mathf.Pow(0,0) is 1, so t 0 gives pt[0] and t 1 gives the last
            // point.
            pos += pt[ii] * combi(ptNum, ii) * Mathf.Pow(t, ii) * Mathf.Pow(1 - t, (ptNum - ii));
        }
        return (pos);
    }
 
    private static float combi(int m, int n)
    {
        int ii;
        int ret = 1;
        ii = m;
 
        for (int jj = 1; jj <= n; jj++)
        {
            // After step jj, ret equals C(m, jj), so the integer division is exact each time.
            // Example: C(3,2) goes 3, then 3*2/2 = 3.
            ret = ret * ii / jj;
            ii--;
        }
        return (ret);
    }
 
    /*!
     * @brief エルミート曲線
     * @param pt0 開始地点
     * @param pt1 最終地点
     * @param vec0 開始地点と次の地点のベクトル
     * @param vec1 最終地点と前の地点のベクトル
     * @param t 時間
     */
    public static Vector3 Ferguson(Vector3 sPos, Vector3 dPos, Vector3 sVel, Vector3 dVel, float time)
    {
        Vector3 pos = Vector3.zero;
 
        float t1 = Mathf.Pow(time, 3.0f);
        float t2 = Mathf.Pow(time, 2.0f);
        float t3 = time;
        float t4 = 1.0f;
        // k1 to k4 are the cubic Hermite basis weights. t 0 gives sPos, t 1 gives dPos, and sVel
        // and dVel are the tangents at the two ends.
        float k1 = t1 * (2.0f) + t2 * (-3.0f) + t3 * (0.0f) + t4 * (1.0f);
        float k2 = t1 * (-2.0f) + t2 * (3.0f) + t3 * (0.0f) + t4 * (0.0f);
        float k3 = t1 * (1.0f) + t2 * (-2.0f) + t3 * (1.0f) + t4 * (0.0f);
        float k4 = t1 * (1.0f) + t2 * (-1.0f) + t3 * (0.0f) + t4 * (0.0f);
 
        pos.x = k1 * sPos.x + k2 * dPos.x + k3 * sVel.x + k4 * dVel.x;
        pos.y = k1 * sPos.y + k2 * dPos.y + k3 * sVel.y + k4 * dVel.y;
        pos.z = k1 * sPos.z + k2 * dPos.z + k3 * sVel.z + k4 * dVel.z;
 
        return (pos);
    }
 
    /*!
     * @brief 画面上の位置から中央を原点とする位置へ変換
     */
    public static Vector3 GetScreenPosition(Vector3 pos, float height)
    {
        Vector3 l = pos;
        // Moves the origin to the screen centre and scales so the full screen height maps to
        // height. Example: an 800x600 screen with height 300 gives comp 0.5, and (500,400) becomes
        // (50,50). z is unchanged.
        float comp = height / Screen.height;
        l.x = l.x - (Screen.width / 2.0f);
        l.y = l.y - (Screen.height / 2.0f);
        l.x = l.x * comp;
        l.y = l.y * comp;
 
        return l;
    }

    //Linecastを用いた衝突判定
    //2D使用時の壁すりは、これで行います。
    public static bool GetLinecastPoint(LayerMask layerMask, out RaycastHit raycast, Vector3 start, Vector3 end)
    {
        // raycast holds hit data only when Linecast returns true.
        if(!Physics.Linecast(start,end,out raycast,layerMask))
        {
            return false;
        }
        return true;
    }
 
    /*!
     * @brief 指定座標にRaycast
     */
    public static bool GetRaycastPoint(Camera cam, LayerMask layerMask, ref Vector3 pos, ref TouchPhase phase, Vector2 compe)
    {
        Vector3 touchpos = Vector3.zero;
 
        // Touch 0 takes priority. For the mouse, a press this frame is reported as Began, a
        // release as Ended and a held button as Moved.
        if (Input.touchCount > 0)
        {
            touchpos = Input.GetTouch(0).position;
            phase = Input.GetTouch(0).phase;
        }
        else if (Input.GetMouseButtonDown(0))
        {
            touchpos = Input.mousePosition;
            phase = TouchPhase.Began;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            touchpos = Input.mousePosition;
            phase = TouchPhase.Ended;
        }
        else if (Input.GetMouseButton(0))
        {
            touchpos = Input.mousePosition;
            phase = TouchPhase.Moved;
        }
        else
        {
            return false;
        }
 
        // compe is added in screen pixels before the ray is cast.
        touchpos.x = touchpos.x + compe.x;
        touchpos.y = touchpos.y + compe.y;
        if (ScreenToRaycast(cam, ref touchpos, layerMask) == false)
        {
            return false;
        }
        // pos gets the world hit point only on a hit, but phase has already been written.
        pos = touchpos;
        return true;
    }
    public static bool GetRaycastPoint2(Camera cam, LayerMask layerMask, ref Vector3 pos, ref TouchPhase phase, Vector3 compe)
    {
        // pos goes in as a screen point. On a miss it keeps the offset screen values, and on a hit
        // it becomes the world point. phase is not used.
        pos.x = pos.x + compe.x;
        pos.y = pos.y + compe.y;
        if (ScreenToRaycast(cam, ref pos, layerMask) == false)
        {
            return false;
        }
        return true;
    }
    public static bool ScreenToRaycast(Camera cam, ref Vector3 touchpos, LayerMask layerMask)
    {
        RaycastHit hit;
        Ray ray = cam.ScreenPointToRay(touchpos);
 
        // The ray reaches 4000 world units, and touchpos is replaced by the hit point only on a
        // hit.
        if (!Physics.Raycast(ray, out hit, 4000, layerMask))
        {
            return false;
        }
 
        touchpos = hit.point;
 
        return true;
    }
 
    public static bool IsEscapeDown()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            return true;
        }
 
        return false;
    }

	public static bool IsEscapeUp()
	{
		if (Input.GetKeyUp(KeyCode.Escape) == true)
		{
			return true;
		}
		
		return false;
	}
    
	/*!
	 * @brief ユーザー判定処理
	 */
    public static bool IsButtonPress ()
    {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                return true;
            }
        }

        if (Input.GetMouseButtonDown(0)) {
            return true;
        }
        return false;
    }

    public static bool IsButtonDown()
    {
        // True while any touch exists, in any phase, or while mouse 0 is held.
        if (Input.touchCount > 0)
        {
            return true;
        }

        if (Input.GetMouseButton(0))
        {
            return true;
        }
        return false;
    }

    public static bool IsButtonLimitPress(float height)
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                // Screen y grows upward from the bottom, so height 0.8 on a 1000-pixel screen
                // accepts presses below y 800 and ignores the top fifth.
                if (Screen.height * height > touch.position.y)
                {
                    return true;
                }
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (Screen.height * height > Input.mousePosition.y)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsButtonPress(ref Vector3 pos)
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                pos = touch.position;
                return true;
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            pos = Input.mousePosition;
            return true;
        }
        return false;
    }

    public static bool IsButtonDown(ref Vector3 pos)
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            // A touch counts only while Moved or Stationary, not on its Began frame. A touch in
            // another phase falls through to the mouse check.
            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                pos = touch.position;
                return true;
            }
        }

        if (Input.GetMouseButton(0))
        {
            pos = Input.mousePosition;
            return true;
        }
        return false;
    }

    public static bool GetTouchPosition(ref Vector3 pos)
    {
        if (Input.touchCount > 0)
        {
            pos = Input.GetTouch(0).position;
            return true;
        }

        // Any touch phase counts. For the mouse, press, release and hold frames all report the
        // position.
        if (Input.GetMouseButtonDown(0))
        {
            pos = Input.mousePosition;
            return true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            pos = Input.mousePosition;
            return true;
        }
        else if (Input.GetMouseButton(0))
        {
            pos = Input.mousePosition;
            return true;
        }

        return false;
    }
 
    public static bool IsButtonUp()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                return true;
            }
        }
 
        if (Input.GetMouseButtonUp(0))
        {
            return true;
        }
        return false;
    }

    /*!
	 * @brief エフェクトの解放処理
	 */
    public static void ReleaseEffect (ref GameObject[] obj)
    {
        for (int ii = 0; ii < obj.Length; ii++) {
            if (obj[ii] != null) {
                // Destroy takes effect at the end of the frame. The slot is cleared now so
                // CreateEffect can reuse it.
                UnityEngine.Object.Destroy(obj[ii]);
                obj[ii] = null;
            }
        }
    }

    /// <summary>
    /// Pauses or resumes only the legacy ParticleEmitter component. Slots that are null or lack one
    /// are skipped.
    /// </summary>
    public static void SetPauseEffect (bool pause, ref GameObject[] obj)
    {
        ParticleEmitter particle = null;
        for (int ii=0;ii<obj.Length; ii++) {
            if (obj[ii] != null) {
                particle = obj[ii].GetComponent<ParticleEmitter>();
                if (particle != null) {
                    if (pause == true)
                    {
                        particle.enabled = false;
                    }
                    else 
                    {
                        particle.enabled = true;
                    }
                }
            }
        }
    }

    /*!
     * @brief エフェクトの生成処理
     */
    public static bool CreateEffect(GameObject inst, ref GameObject cr, ref GameObject[] obj)
    {
        bool generate = false;
        if (inst == null) {
            return false;
        }
 
        // Fills the first null slot and returns it through cr. With a null inst or no free slot,
        // false is returned and cr is untouched.
        for (int ii=0; ii<obj.Length; ii++) {
            if (obj[ii] == null) {
                obj[ii] = (GameObject)UnityEngine.Object.Instantiate(inst);
                cr = obj[ii];
                generate = true;
                break;
            }
        }
        return generate;
    }

    /*!
	 * @brief パーティクルの生成リクエスト
	 */
    public static bool ReqParticle(GameObject particle, ref GameObject obj, Vector3 pos)
    {
        if (particle == null) {
            return false;
        }
 
        // The previous instance is destroyed first, so obj holds at most one live particle.
        if (obj != null) {
            UnityEngine.Object.Destroy(obj);
            obj = null;
        }
 
        obj = (GameObject)UnityEngine.Object.Instantiate(particle);
        if (obj == null) {
            return false;
        }
 
        obj.transform.position = pos;
 
        return true;
    }

    /*!
     * @brief アニメーションのモード設定
     */
    public static bool SetAnimationSettings(ref Animation anim, string animName, WrapMode mode)
    {
        AnimationClip clip = null;
        if (anim == null) {
            return false;
        }
 
        clip = anim.GetClip(animName);
        if (clip == null) {
            return false;
        }
 
        clip.wrapMode = mode;
 
        return true;
    }

    public static bool PlayAnim(Animation anim, string animName, ref string refName, float time)
    {
        return true;
    }

    /*!
     * @brief アニメーションが再生終了したかどうか判定
     */
    public static bool IsAnimFinish(Animation anim, string animName)
    {
        // A clip that is missing, an Animation that has stopped, or a normalizedTime of at least 1
        // all count as finished.
        if (anim.GetClip(animName) == null) {
            return true;
        }
        if (anim.isPlaying == false) {
            return true;
        }
 
        if (anim[animName].normalizedTime >= 1f) {
            return true;
        }
 
        return false;
    }
 
    /*!
     * @brief アニメーションのモード設定
     */
    public static bool SetAnimationMode(ref Animation anim, string name, WrapMode mode)
    {
        AnimationClip anim_clip = null;
        // anim is dereferenced without a check, so it must be non-null.
        anim_clip = anim.GetClip(name);
        if (anim_clip != null) {
            anim_clip.wrapMode = mode;
            return true;
        }
        return false;
    }

    /*!
     * @brief すでにSetParent()で親子関係を結んでいた場合の
	 * AddChildはFree()を呼び出す必要がない → もし必要だとしても親が管理なので大丈夫
     */
    public static GameObject AddChild (GameObject root, GameObject prefab)
    {
        GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
            
        if (obj != null) {
            // Setting transform.parent keeps the instance's world position. root must be non-null.
            obj.transform.parent = root.transform;
        }
 
        return obj;
    }

    /// <summary>
    /// Vector3 is a struct, so these return a modified copy that the caller must assign back.
    /// </summary>
    public static Vector3 SetTransFormX(Vector3 pos, float val)
    {
        pos.x = val;
        return pos;
    }
    public static Vector3 SetTransFormY(Vector3 pos, float val)
    {
        pos.y = val;
        return pos;
    }
    public static Vector3 SetTransFormZ(Vector3 pos, float val)
    {
        pos.z = val;
        return pos;
    }
 
    public static Vector3 AddPositionFormX(Vector3 pos, float val)
    {
        pos.x += val;
        return pos;
    }
    public static Vector3 AddPositionFormY(Vector3 pos, float val)
    {
        pos.y += val;
        return pos;
    }
    public static Vector3 AddPositionFormZ(Vector3 pos, float val)
    {
        pos.z += val;
        return pos;
    }

    public static void SetPositionY(Transform trans, float val)
    {        
        // localPosition returns a copy, so it is read, changed and written back.
        Vector3 v = trans.localPosition;
        v.y = val;
        trans.localPosition = v;        
    }
    public static Color GetColor(int red, int green, int blue)
    {
        Color color = Color.white;
        // Maps 0..255 to 0..1 and makes the colour opaque. Example: 255,128,0 gives (1, about
        // 0.502, 0).
        color.r = (float)red / 255;
        color.g = (float)green / 255;
        color.b = (float)blue / 255;
        color.a = 1.0f;
        return color;
    }
}
