/*
 * Runs a minimap around the object named "Camera": this object copies that camera's position and
 * yaw, and its child "MiniCamera" renders into a square screen region 17.5% of the screen width
 * across. OnGUI draws tex_radar over the same region and, for each tracked target farther than 100
 * units away on the ground plane, that marker's tex_arrow turned toward it. CreateMinimapObject
 * instantiates markers from the minimap_object prefabs and keeps them in minimap_objects; the
 * Delete methods destroy them, and Update destroys markers whose target has been destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_minimap : MonoBehaviour
{
    public Transform plane_depth;
    public Texture2D tex_radar;
    private Transform _camera;
    private Transform mini_camera;
    private Camera minicam_com;
    public Transform map;
    public System.Collections.Generic.List<Transform> minimap_objects;
    /// <summary>
    /// Prefabs chosen by _num in CreateMinimapObject; each needs an sc_minimap_object component,
    /// because its target and tex_arrow are read.
    /// </summary>
    public Transform[] minimap_object;

    public sc_minimap()
    {
        minimap_objects = new System.Collections.Generic.List<Transform>();
    }

    public virtual void Start()
    {
        // GameObject.Find returns null when no object is named "Camera", and reading transform
        // from it then throws.
        _camera = GameObject.Find("Camera").transform;
        mini_camera = transform.FindChild("MiniCamera").transform;
        map.gameObject.SetActive(true);
        minicam_com = (Camera)mini_camera.GetComponent(typeof(Camera));
    }

    public virtual void FixedUpdate()
    {
        // Only position and yaw are copied, so the minimap turns with the camera's heading and
        // ignores its pitch and roll.
        transform.position = _camera.position;
        float angle = _camera.eulerAngles.y;
        Vector3 eulerAngles = transform.eulerAngles;
        eulerAngles.y = angle;
        transform.eulerAngles = eulerAngles;
    }

    public virtual void Update()
    {
        // Recomputed every frame so it follows resolution changes; at 1920x1080 the side is 336
        // and the corner is at x 31.8 and y about 539.1, counted from the bottom.
        minicam_com.pixelRect = new Rect(Screen.width * 0.025f - Screen.height * 0.015f, (Screen.height - Screen.width * 0.175f - Screen.height * 0.015f) / 1.35f, Screen.width * 0.175f, Screen.width * 0.175f);
        // An orthographic size of 50 gives a scale of 1000 on each axis.
        plane_depth.localScale = (new Vector3(minicam_com.orthographicSize, minicam_com.orthographicSize, minicam_com.orthographicSize)) * 20f;
        for (int i = 0; i < minimap_objects.Count; i++)
        {
            // The destroyed marker's list entry stays in place; later loops skip it through their
            // minimap_objects[i] check.
            if (minimap_objects[i] && minimap_objects[i].GetComponent<sc_minimap_object>().target == null)
            {
                UnityEngine.Object.Destroy(minimap_objects[i].gameObject);
            }
        }
    }

    public virtual void OnGUI()
    {
        float x = minicam_com.pixelRect.x;
        // GUI y counts from the top while pixelRect counts from the bottom; at height 1080, y
        // 539.1 becomes 540.9, and subtracting the height 336 gives a top edge of 204.9.
        float y = Screen.height - minicam_com.pixelRect.y;
        Vector2 radarPosition = new Vector2(x, y - minicam_com.pixelRect.height);
        Vector2 radarSize = new Vector2(minicam_com.pixelRect.width, minicam_com.pixelRect.height);
        Rect radarRect = new Rect(radarPosition.x, radarPosition.y, radarSize.x, radarSize.y);
        GUI.DrawTexture(radarRect, tex_radar);
        if (minimap_objects.Count > 0)
        {
            for (int i = 0; i < minimap_objects.Count; i++)
            {
                Transform target;
                if (minimap_objects[i] && minimap_objects[i].GetComponent<sc_minimap_object>().target)
                {
                    target = minimap_objects[i].GetComponent<sc_minimap_object>().target;
                    if (target.gameObject.active)
                    {
                        Vector3 targetFlat = new Vector3(target.position.x, 0f, target.position.z);
                        Vector3 cameraFlat = new Vector3(_camera.position.x, 0f, _camera.position.z);
                        float distance = Vector3.Distance(targetFlat, cameraFlat);
                        if (distance > 100f)
                        {
                            Matrix4x4 savedMatrix = GUI.matrix;
                            // World bearing to the target minus camera yaw: a bearing of 90 with a
                            // camera yaw of 30 turns the arrow by 60 degrees.
                            float angle = Quaternion.LookRotation(targetFlat - cameraFlat).eulerAngles.y - _camera.eulerAngles.y;
                            // The pivot is the centre of the radar square, using the same 0.175
                            // width factor as the size in Update.
                            GUIUtility.RotateAroundPivot(angle, radarPosition + new Vector2(Screen.width * 0.175f / 2f, Screen.width * 0.175f / 2f));
                            GUI.DrawTexture(radarRect, minimap_objects[i].GetComponent<sc_minimap_object>().tex_arrow);
                            // Restores the matrix so the next arrow and later GUI drawing are not
                            // rotated.
                            GUI.matrix = savedMatrix;
                        }
                    }
                }
            }
        }
    }

    public virtual bool CreateMinimapObject(int _num, Transform _object, Vector3 _pos)
    {
        if (minimap_objects.Count > 0)
        {
            for (int i = 0; i < minimap_objects.Count; i++)
            {
                // A target already tracked gets no second marker, and the method returns false.
                if (minimap_objects[i] && minimap_objects[i].GetComponent<sc_minimap_object>().target == _object)
                {
                    return false;
                }
            }
        }
        Transform marker = Instantiate<Transform>(minimap_object[_num]);
        if (_object)
        {
            marker.GetComponent<sc_minimap_object>().target = _object;
        }
        else
        {
            // Without a target, the marker stays at the fixed world position _pos and follows
            // itself, so Update does not take it for a marker whose target is gone.
            marker.position = _pos;
            marker.GetComponent<sc_minimap_object>().target = marker;
        }
        minimap_objects.Add(marker);
        return true;
    }

    public virtual void DeleteMinimapObject(Transform _object, Transform _minimap_object)
    {
        // Given a target, matching markers are found by their target; otherwise the marker passed
        // in is removed directly.
        if (_object)
        {
            if (minimap_objects.Count > 0)
            {
                for (int i = 0; i < minimap_objects.Count; i++)
                {
                    if (minimap_objects[i] && minimap_objects[i].GetComponent<sc_minimap_object>().target == _object)
                    {
                        UnityEngine.Object.Destroy(minimap_objects[i].gameObject);
                        minimap_objects.RemoveAt(i);
                    }
                }
            }
        }
        else if (_minimap_object)
        {
            minimap_objects.Remove(_minimap_object);
            UnityEngine.Object.Destroy(_minimap_object.gameObject);
        }
    }

    public virtual void DeleteAllMinimapObject()
    {
        if (minimap_objects.Count > 0)
        {
            for (int i = 0; i < minimap_objects.Count; i++)
            {
                if (minimap_objects[i])
                {
                    UnityEngine.Object.Destroy(minimap_objects[i].gameObject);
                }
            }
        }
        // The list is emptied after the loop, so entries already destroyed are dropped as well.
        minimap_objects.Clear();
    }
}
