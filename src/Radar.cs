/*
 * Shows nearby zombies on a radar overlay. Once per second, via the Regulator, updateState scans
 * ZombieListGetter's current zombies. For each of four directions it keeps the nearest zombie of
 * each type (L1, L2, all others) inside the warning range, and places one icon per type and
 * direction from those picks. Every frame the map is rotated by the camera's yaw and the icon root
 * follows LedaiPos. A direction flag stays lit only when that direction has zombies but none
 * closer than the warning distance. The minimum search starts from sqrWarnigDistance, so
 * setWarningRange has to run first; Awake does this.
 */
using UnityEngine;

/*
 *  雷达, 并且可以报警来袭僵尸, 还可以预警其他方向的僵尸
 *  
*/
public class Radar : MonoInstance<Radar> {

    /// <summary>
    /// Icon distance is measured from this radius outward; a zombie at 4 or closer sits at the
    /// inner icon radius minDistance.
    /// </summary>
    public const float zombieNearCarDistance = 4.0f;//车身半径4米
    public Transform LedaiPos;
    public Transform leftPivot;
    public Transform allHolder;//含所有雷达图标root对象
    public Transform transCarDirection;//雷达中心车方位角朝向
    public Transform transMap;//地图轴心点
    public Animation scaner; //雷达扫描设备
    /// <summary>
    /// Overwritten by setWarningRange as range + 4, so Awake's call with 20 makes it 24.
    /// </summary>
    private float warningDistance = 5.0f;//雷达警戒范围，,角色边缘到怪物的距离,这个距离纯粹是为了前端显示效果作用
    private float sqrWarnigDistance;//预处理报警范围平方省乘法
    /// <summary>
    /// Drives updateState once per accumulated second of frame time.
    /// </summary>
    private Regulator timeRegulator = new Regulator(1.0f);

    public Transform[] L1List;
    public Transform[] L2List;
    public Transform[] L3List;
    /// <summary>
    /// Icons are placed between this local radius and maxDistance, scaled by how far the zombie is
    /// into the warning band.
    /// </summary>
    private float minDistance = 0.16f;
    public Transform cameraTrans;

    /// <summary>
    /// The slots are indexed by the zombie's toCarDirection, so that value must be 0 to 3.
    /// updateState refills these arrays each pass with the nearest pick and its squared distance.
    /// </summary>
    private Zombie[] L3Zombies = new Zombie[4] {null,null,null,null};
    private float[] L3MinSqrDistance = new float[4]{0,0,0,0};

    private Zombie[] L2Zombies = new Zombie[4] { null, null, null, null };
    private float[] L2MinSqrDistance = new float[4] { 0, 0, 0, 0 };

    private Zombie[] L1Zombies = new Zombie[4] { null, null, null, null };
    private float[] L1MinSqrDistance = new float[4] { 0, 0, 0, 0 };



    /// <summary>
    /// Set true for every direction that has any zombie, then cleared when a zombie in that
    /// direction lies inside the warning range.
    /// </summary>
    private bool[] dirComingFlags = new bool[4] { false, false, false, false };

    /// <summary>
    /// 图标离雷达中心的最远距离
    /// </summary>
    private float maxDistance = 0.47f;

    /// <summary>
    /// Indexed like dirComingFlags, so it needs at least four entries.
    /// </summary>
    public Renderer[] renderDirComingFlags;
    /// <summary>
    /// 找出最小距离方向,以及记录每个方向的最近怪
    /// </summary>
    private void getMinDistanceZombie(Zombie[] zombies, float[] minSqrDistances, Zombie currentZombie)
    {
        if(currentZombie != null)
        {
            // Squared lengths are compared, which avoids a square root; the minimum arrays must
            // therefore hold squared values too.
            float tempDistance = currentZombie.getPos().sqrMagnitude;
            int index = (int)currentZombie.creator.toCarDirection;

            // A strict comparison keeps the first of two zombies at equal distance. A zombie at
            // exactly the warning distance is never picked.
            if (tempDistance < minSqrDistances[index])
            {
                minSqrDistances[index] = tempDistance;
                zombies[index] = currentZombie;
                // Having a zombie inside range turns the "coming" flag off, so that flag only
                // marks directions whose zombies are all still outside.
                dirComingFlags[index] = false;
            }
        } 
    }
    /// <summary>
    /// 隐藏整个雷达对象
    /// </summary>
    public void hide() {
        if (gameObject.active)
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void init(float startEulerY)
    {
        if (cameraTrans == null)
        {
            // Falls back to the main camera when none was assigned in the inspector.
            cameraTrans = Camera.main.transform;
        }
        updateCarDirection();
    }
    /// <summary>
    /// 根据给定僵尸 设置给定图标（或者关掉显示给定图标），这纯粹时刷新显示
    /// </summary>
    private void setObjectState(Zombie nearZombie, Transform trans)
    {
        if (nearZombie != null)
        {
            trans.renderer.enabled = true;

            // An animation is played only on HIGH quality: attack once the zombie has arrived at
            // the car, flash otherwise.
            if (GameQuality.qualityLevel == QualityLevel.HIGH)
            {
               if (nearZombie.hasArriveCar)
               {
                   trans.animation.Play("radar_object_attack");
               }
               else
               {
                   trans.animation.Play("radar_object_flash");
               }
            }
            // Maps the distance into 0 to 1 across the band from 4 to warningDistance. For
            // example, with warningDistance 24 a zombie at 14 gives (14 - 4) / 20 = 0.5, which
            // places the icon at 0.16 + 0.31 * 0.5 = 0.315.
            float length = (nearZombie.getPos().magnitude - zombieNearCarDistance) / (warningDistance - zombieNearCarDistance);

            length = Mathf.Clamp01(length);
            float objectLocalPosTmp = minDistance + (maxDistance - minDistance) * length;

            Vector3 dir = nearZombie.getPos().normalized;
            // The world x/z direction becomes the icon's local x/y, with x mirrored.
            trans.localPosition = new Vector3(-dir.x,dir.z, 0.0f) * objectLocalPosTmp;
            
        }
        else
        {
            trans.renderer.enabled = false;
            trans.animation.Stop();
        }
    }

    /// <summary>
    /// 设置雷达显示范围，不是警戒范围,范围为 全局主角 到 怪物 ， 之间的距离的最大可能
    /// </summary>
    public void setWarningRange(float range) {
        // Example: range 20 gives warningDistance 24 and a squared value of 576.
        warningDistance = range + zombieNearCarDistance;
        sqrWarnigDistance = warningDistance * warningDistance;
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void show() {
        if (!gameObject.active)
        {
            gameObject.SetActiveRecursively(true);
            scaner.Play();
            // Refreshes the icons right away instead of waiting up to a second for the regulator.
            updateState();
        }
    }

    private void Awake() {
        base.Awake();
        // Scales the pivot's x by the screen aspect ratio divided by 1.666667, so at that ratio it
        // is unchanged; y and z are reset to 0.
        leftPivot.localPosition = new Vector3(leftPivot.localPosition.x * (((float)Screen.width / (float)Screen.height) / 1.666667f), 0.0f, 0.0f);
        // The radar starts hidden until show is called.
        hide();

        if (cameraTrans == null)
        {
            cameraTrans = Camera.main.transform;
        }
        setWarningRange(20.0f);


        // L2 icons animate at 1.5x and L3 icons at 2x; the loop bound is L2List's length.
        for (int i = 0; i < L2List.Length; i++)
        {
            L2List[i].animation["radar_object_attack"].speed = 1.5f;
            L2List[i].animation["radar_object_flash"].speed = 1.5f;


            L3List[i].animation["radar_object_attack"].speed = 2.0f;
            L3List[i].animation["radar_object_flash"].speed = 2.0f;
        }
    }
    /// <summary>
    /// 原是使用僵尸分帧来处理怪物显示，后来考虑到 抖动显示， 所以取消了分帧使用，每次全部更新也只是
    /// 遍历一下待显示僵尸而已。
    /// </summary>
    private void Update() {
        if (timeRegulator.isReady(Time.deltaTime))
        {
            // The scan runs at most once per second, while rotation and position follow below
            // every frame.
            updateState();
        }
        updateCarDirection();
        // Keeps the whole icon root on LedaiPos each frame.
        allHolder.position = LedaiPos.position;
    }
    /// <summary>
    ///计算车子朝向
    /// </summary>
    private void updateCarDirection()
    {
        // Rotates the map about its z axis by the negative camera yaw.
        transMap.localEulerAngles = new Vector3(0,0,-cameraTrans.eulerAngles.y);
    }
    /// <summary>
    /// 判断所有僵尸出现的方向，记录前端显示
    /// </summary>
    private void updateState()
    {
        // Every minimum starts at the squared warning distance, so only zombies strictly inside
        // the range can be picked.
        for (int i = 0; i < L1List.Length; i++)
        {
            L1Zombies[i] = L2Zombies[i] = L3Zombies[i] = null;
            L1MinSqrDistance[i] = L2MinSqrDistance[i] = L3MinSqrDistance[i] = sqrWarnigDistance;

            dirComingFlags[i] = false;
        }

        // The first pass lights a flag for every direction that has any zombie; the second pass
        // clears those that have one in range.
        for (int i = 0; i < MonoInstance<ZombieListGetter>.instance.currentZombies.Count; i++)
        {
            int index = (int)MonoInstance<ZombieListGetter>.instance.currentZombies[i].creator.toCarDirection;
            dirComingFlags[index] = true;
        }

        for (int i = 0; i < MonoInstance<ZombieListGetter>.instance.currentZombies.Count; i++)
        {
            Zombie curZombie = MonoInstance<ZombieListGetter>.instance.currentZombies[i];

            // Any type other than L1 or L2 goes into the L3 slots.
            if (curZombie.type == ObjectType.ZOMBIE_L1)
            {
                getMinDistanceZombie(L1Zombies, L1MinSqrDistance, curZombie);
            }
            else if (curZombie.type == ObjectType.ZOMBIE_L2)
            {
                getMinDistanceZombie(L2Zombies, L2MinSqrDistance, curZombie);
            }
            else
            {
                getMinDistanceZombie(L3Zombies, L3MinSqrDistance, curZombie);
            }
        }

        // Each direction shows up to three icons, one per type; a direction with no pick hides
        // that icon and stops its animation.
        for (int i = 0; i < L1List.Length; i++)
        {
            setObjectState(L1Zombies[i], L1List[i]);
            setObjectState(L2Zombies[i], L2List[i]);
            setObjectState(L3Zombies[i], L3List[i]);
        }

        for (int i = 0; i < dirComingFlags.Length; i++)
        {
            renderDirComingFlags[i].enabled = dirComingFlags[i];
        }
    }
}
