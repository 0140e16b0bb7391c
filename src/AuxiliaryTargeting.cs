/*
 * Picks one target each frame for automatic aiming and turns this object and its weapon toward it.
 * Update filters the targets list in stages: within SkillDistance of child 1 and active, then a
 * raycast whose first hit belongs to a root whose name contains "Terrorist", then inside a forward
 * cone of SkillJiaodu degrees, and finally the nearest of those. The chosen index is kept in l,
 * with -1 meaning none. A second check on that target either sets isLookAt and aims with LookAt,
 * or clears isLookAt and may set isDea.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class AuxiliaryTargeting : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so if several instances exist, the last one to wake is the one other code
    /// reaches.
    /// </summary>
    public static AuxiliaryTargeting Instance;
    public float SkillDistance = 40;//攻击半径——
    /// <summary>
    /// Full width of the aiming cone in degrees; candidates are compared against half of it on each
    /// side of forward.
    /// </summary>
    public float SkillJiaodu = 63;//角度
    public List<Transform> targets;
    float distance;
    List<int> AimedAt;
    List<int> InAngle;
    List<float> EnemyDis;
    RaycastHit hit;
    float lastdis;
    /// <summary>
    /// Index into targets of the current pick, or -1 when no candidate passed the filters this
    /// frame.
    /// </summary>
    public int l;
    public bool isWalk=true;
    public bool isSight=true;
    public bool isLookAt;
    /// <summary>
    /// Only ever set to true in this class, when the aim is not applied while both this transform
    /// and weaTrs are tilted off level; nothing here sets it back to false.
    /// </summary>
    public bool isDea;
    public Transform weaTrs;
    void Awake() {
        Instance = this;
    }
    // Use this for initialization
    void Start () {
        AimedAt = new List<int>();
        InAngle = new List<int> ();
        EnemyDis = new List<float>();
        // Needs at least one entry in targets when Start runs, otherwise reading element 0 throws.
        distance = Vector3.Distance(transform.position, targets[0].position);
    }
	// Update is called once per frame
	void Update () {
        if (!isSight)
        {
            isLookAt = false;
            return;
        }
        // While any UI panel is shown, targeting freezes and isLookAt keeps its last value.
        if (GameUIManager.Instance.currentUI != UIType.Empty)
        {
            return;
        }
        if (targets.Count <= 0 && Time.timeScale > 0)
            return;
        for (int i = 0; i < targets.Count; i++)
        {
            // A missing or destroyed entry ends the frame early, before l is chosen and before
            // InAngle is filled.
            if (targets[i]== null)
            {
                AimedAt.Clear();
                return;
            }
            // Range is measured from child 1, and each target's child 3 is the point the ray aims
            // at, so both hierarchies need those children in place.
            if (Vector3.Distance(transform.GetChild(1).position, targets[i].position)<SkillDistance&&targets[i].gameObject.activeSelf)
            {
                Vector3 TargetDirection = targets[i].GetChild(3).position - transform.GetChild(1).position;
                Ray ray = new Ray(transform.GetChild(1).position, TargetDirection);
                if (Physics.Raycast(ray, out hit))
                {
                    // Only the first collider hit counts, so anything standing in front hides the
                    // target.
                    if (hit.collider.gameObject.transform.root.name.Contains("Terrorist"))
                    {
                        AimedAt.Add(i);
                    }
                }
            }
            else
            {
                l = -1;
            }
           
        }
        for (int i = 0; i < AimedAt.Count; i++)
        {
            // Forward is this object's local z axis; the factor of 5 drops out once the vector is
            // normalized.
            Vector3 Direction = transform.rotation * Vector3.forward * 5;
            Vector3 TargetDirection = targets[AimedAt[i]].position - transform.GetChild(1).position;
            // Acos gives 0 to 180 in radians, and Rad2Deg turns that into degrees. With
            // SkillJiaodu 63 the limit is 31.5, so a target 40 degrees off is ignored.
            float t = Mathf.Acos(Vector3.Dot(Direction.normalized, TargetDirection.normalized)) * Mathf.Rad2Deg;
            if (t <= (SkillJiaodu/2))
            {
                InAngle.Add(AimedAt[i]);
            }
        }
        // Example: if candidates 2 and 5 lie 12 and 8 units from child 1, the loop ends with l =
        // 5.
        if (InAngle.Count > 0)
        {
            float dis = Vector3.Distance(targets[InAngle[0]].position, transform.GetChild(1).position);
            l = InAngle[0];
            // InAngle[0] stays chosen unless another candidate is strictly closer, so ties keep the
            // earlier index.
            for (int i = 0; i < InAngle.Count; i++)
            {
                if (Vector3.Distance(targets[InAngle[i]].position, transform.GetChild(1).position) < dis)
                {
                    dis = Vector3.Distance(targets[InAngle[i]].position, transform.GetChild(1).position);
                    l = InAngle[i];
                }
            }
        }
        else
        { 
          l = -1;
        }
        // Both scratch lists are emptied every frame so candidates never carry over to the next
        // one.
        AimedAt.Clear();
        InAngle.Clear();
        if (l!=-1)
        {
            Vector3 Direction = transform.rotation * Vector3.forward * 5;
            Vector3 TargetDirection = targets[l].GetChild(3).position - transform.GetChild(1).position;
            float t = Mathf.Acos(Vector3.Dot(Direction.normalized, TargetDirection.normalized)) * Mathf.Rad2Deg;
            // This recheck measures from the root position rather than child 1 and aims the angle
            // at child 3, so a target accepted above can still fail here near the range or cone
            // edges.
            distance = Vector3.Distance(transform.position, targets[l].position);
            if(distance < SkillDistance)
            {
                if (t <= (SkillJiaodu / 2) && targets[l].gameObject.activeSelf)
                {

                    Vector3 TargetDirections = targets[l].GetChild(3).position - transform.GetChild(1).position;
                    Ray ray = new Ray(transform.GetChild(1).position, TargetDirections);
                    if (Physics.Raycast(ray, out hit))
                    {
                        Debug.LogError(hit.collider.transform.root.name);
                        // On success both this object and weaTrs face child 3, which can tilt them
                        // off level.
                        if (hit.collider.gameObject.transform.root.name.Contains("Terrorist"))
                        {
                            isLookAt = true;
                            transform.LookAt(targets[l].GetChild(3));
                            weaTrs.LookAt(targets[l].GetChild(3));
                        }
                        else
                        {
                            isLookAt = false;

                            // Here only a nonzero x angle counts as tilted, while the branches
                            // below also treat a nonzero z angle as tilted.
                            if (transform.eulerAngles != new Vector3(0, transform.eulerAngles.y, transform.eulerAngles.z))
                            {
                                if (weaTrs.transform.eulerAngles != new Vector3(0, transform.eulerAngles.y, transform.eulerAngles.z))
                                {
                                    Debug.LogError("ZXZZZZ12");
                                    isDea = true;
                                }
                              

                            }


                        }

                    }

                    else
                    {
                        if (transform.eulerAngles != new Vector3(0, transform.eulerAngles.y, 0))
                        {
                            if (weaTrs.transform.eulerAngles != new Vector3(0, transform.eulerAngles.y, 0))
                            {
                                Debug.LogError("ZXZZZZ13");
                                isDea = true;
                            }


                        }

                        isLookAt = false;
                    }
                }
                else
                {
                    if (transform.eulerAngles != new Vector3(0, transform.eulerAngles.y, 0))
                    {
                        if (weaTrs.transform.eulerAngles != new Vector3(0, transform.eulerAngles.y, 0))
                        {
                            Debug.LogError("ZXZZZZ14");
                            isDea = true;
                        }


                    }

                    isLookAt = false;
                }
            }
            else
            {
                if (transform.eulerAngles != new Vector3(0, transform.eulerAngles.y, 0))
                {
                    if (weaTrs.transform.eulerAngles != new Vector3(0, transform.eulerAngles.y, 0))
                    {
                        Debug.LogError("ZXZZZZ");
                        isDea = true;
                    }


                }

                isLookAt = false;
            }
         
        }
        else
        {
            if (transform.eulerAngles != new Vector3(0, transform.eulerAngles.y, 0))
            {
                if (weaTrs.transform.eulerAngles != new Vector3(0, transform.eulerAngles.y, 0))
                {
                    Debug.LogError("ZXZZZZ");
                    isDea = true;
                }


            }

            isLookAt = false;
        }

    }
}
