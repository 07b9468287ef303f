/*
 * On Awake, removes every rigidbody and character joint under this object and disables their
 * colliders. Before doing so, it records masses and joint settings. RestoreRagdoll later rebuilds
 * all of them, so the body stays inert until it is turned back into a physics ragdoll. Bones with
 * a joint are stored as RagdollData, and other rigidbody bones are kept as parallel lists of
 * transform and mass.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackupRagdoll : MonoBehaviour
{
  private List<RagdollData> backupData = new List<RagdollData>();
  /// <summary>
  /// Parallel with anotherRigidbodyMass and indexed together.
  /// </summary>
  private List<Transform> anotherRigidbodyOwner = new List<Transform>();
  private List<float> anotherRigidbodyMass = new List<float>();
  /// <summary>
  /// Rigidbodies created by RestoreRagdoll, for the delayed pass in ChangeCollisionDetectionMode.
  /// </summary>
  private List<Rigidbody> changeList = new List<Rigidbody>();

  private void Awake()
  {
    Rigidbody[] rigidbodies = this.GetComponentsInChildren<Rigidbody>();
    for (int index = 0; index < rigidbodies.Length; ++index)
    {
      CharacterJoint component = rigidbodies[index].GetComponent<CharacterJoint>();
      if (component)
      {
        RagdollData ragdollData = new RagdollData();
        ragdollData.owner = component.transform;
        ragdollData.defaultRot = component.transform.localRotation;
        ragdollData.jointTarget = component.connectedBody.transform;
        ragdollData.rigidbodyMass = component.GetComponent<Rigidbody>().mass;
        ragdollData.anchor = component.anchor;
        ragdollData.axis = component.axis;
        ragdollData.connectedAnchor = component.connectedAnchor;
        ragdollData.highTwistLimit = component.highTwistLimit;
        ragdollData.lowTwistLimit = component.lowTwistLimit;
        ragdollData.swing1Limit = component.swing1Limit;
        ragdollData.swing2Limit = component.swing2Limit;
        ragdollData.swingAxis = component.swingAxis;
        this.backupData.Add(ragdollData);
        // The joint is removed here, and its rigidbody is destroyed after this branch.
        UnityEngine.Object.Destroy(component);
      }
      else
      {
        this.anotherRigidbodyOwner.Add(rigidbodies[index].transform);
        this.anotherRigidbodyMass.Add(rigidbodies[index].mass);
      }
      UnityEngine.Object.Destroy(rigidbodies[index]);
      // Destroy takes effect only at the end of the frame, so the rigidbody can still be used to
      // reach the collider. Each bone is expected to have a Collider.
      rigidbodies[index].GetComponent<Collider>().enabled = false;
    }
  }

  private void AddRigidbody(GameObject g, float mass)
  {
    g.GetComponent<Collider>().enabled = true;
    // Re-enables the collider and adds a continuous-detection rigidbody with the recorded mass. It
    // also records the body in changeList.
    Rigidbody component = g.AddComponent<Rigidbody>();
    component.mass = mass;
    component.collisionDetectionMode = CollisionDetectionMode.Continuous;
    g.AddComponent<DiscreteAfterCollide>();
    this.changeList.Add(component);
  }

  public void RestoreRagdoll()
  {
    for (int index = 0; index < this.anotherRigidbodyOwner.Count; ++index)
      this.AddRigidbody(this.anotherRigidbodyOwner[index].gameObject, this.anotherRigidbodyMass[index]);
    // Every rigidbody is recreated before any joint, because each joint's connectedBody is read
    // from its target's rigidbody.
    for (int index = 0; index < this.backupData.Count; ++index)
      this.AddRigidbody(this.backupData[index].owner.gameObject, this.backupData[index].rigidbodyMass);
    for (int index = 0; index < this.backupData.Count; ++index)
    {
      Quaternion localRotation = this.backupData[index].owner.localRotation;
      // The bone is put back to its rest rotation while the joint is created so the joint is set
      // up from that pose. The current pose is restored right after.
      this.backupData[index].owner.localRotation = this.backupData[index].defaultRot;
      CharacterJoint characterJoint = this.backupData[index].owner.gameObject.AddComponent<CharacterJoint>();
      characterJoint.connectedBody = this.backupData[index].jointTarget.GetComponent<Rigidbody>();
      characterJoint.anchor = this.backupData[index].anchor;
      characterJoint.axis = this.backupData[index].axis;
      characterJoint.connectedAnchor = this.backupData[index].connectedAnchor;
      characterJoint.highTwistLimit = this.backupData[index].highTwistLimit;
      characterJoint.lowTwistLimit = this.backupData[index].lowTwistLimit;
      characterJoint.swing1Limit = this.backupData[index].swing1Limit;
      characterJoint.swing2Limit = this.backupData[index].swing2Limit;
      characterJoint.swingAxis = this.backupData[index].swingAxis;
      this.backupData[index].owner.localRotation = localRotation;
    }
    // Runs ChangeCollisionDetectionMode on the recreated bodies five seconds after the restore.
    this.Invoke("ChangeCollisionDetectionMode", 5f);
  }

  private void ChangeCollisionDetectionMode()
  {
    for (int index = 0; index < this.changeList.Count; ++index)
      this.changeList[index].collisionDetectionMode = CollisionDetectionMode.Continuous;
  }
}

/// <summary>
/// Joint settings, rest rotation, connected bone and mass that BackupRagdoll records for each
/// jointed bone before removing its physics.
/// </summary>
public class RagdollData
{
  public Transform owner;
  public Quaternion defaultRot;
  public Transform jointTarget;
  public Vector3 anchor;
  public Vector3 axis;
  public Vector3 connectedAnchor;
  public SoftJointLimit highTwistLimit;
  public SoftJointLimit lowTwistLimit;
  public SoftJointLimit swing1Limit;
  public SoftJointLimit swing2Limit;
  public Vector3 swingAxis;
  public float rigidbodyMass;
}
