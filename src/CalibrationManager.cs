using UnityEngine;

/// <summary>
/// Keeps a filtered accelerometer reading and a calibration that maps the reading captured by
/// Calibrate back onto (0,0,-1).
/// </summary>
public class CalibrationManager : MonoBehaviour {

    private static Vector3 accel;
    private static Vector3 prev;

    #region Shows how to calibrate

    static Matrix4x4 calibrationMatrix;

    static float kFilterFactor = 0.5f;

    private void Start() {
    }

    /// <summary>
    /// Builds the inverse of the rotation that takes (0,0,-1) onto the snapshot, so that same
    /// reading afterwards maps to (0,0,-1).
    /// </summary>
    public static void Calibrate() {
        /* store current accelerometer reading. this should always be "the bottom" of your movement */
        accelerationSnapshot = accel;
        /* Create a pure rotation matrix from the snapshot (converts values into a “local” space matrix) */
        Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0, 0, -1), accelerationSnapshot);
        /* Create a Matrix 4x4 using the rotation variable, other variables include transform and scale (1, 1, 1) */
        calibrationMatrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1, 1, 1)).inverse;
    }

    /* Converts the accelerometer readings into the calibrated space */
    public static Vector3 FixedAcceleration() {
        // Before the first Calibrate, calibrationMatrix is the default all-zero matrix, so this
        // returns Vector3.zero.
        return calibrationMatrix.MultiplyVector(accel);
    }



    #endregion

    #region This part is needed regardless of whether or not you've calibrated internally
    public static Vector3 accelerationSnapshot;

    /* Updates the "accel" Vector3 so that it contains constantly updated, filtered accelerometer readings. */
    private void FixedUpdate() {
        // Low-pass filter at factor 0.5: prev (0,0,-1) and new (0,-1,0) give (0,-0.5,-0.5). The
        // blend is not renormalized, so its length can drop below 1.
        accel = Input.acceleration.normalized * kFilterFactor + (1.0f - kFilterFactor) * prev;
        prev = accel;
    }

    #endregion
}
