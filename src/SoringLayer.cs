/*
 * Applies the inspector-set sorting layer name and order to this object's Renderer once, at Start.
 */
using UnityEngine;

public class SoringLayer : MonoBehaviour
{
    public string LayerName;//图层名字
    public int LayerId;//图层中的排序顺序
    void Start()
    {
        GetComponent<Renderer>().sortingLayerName = LayerName;
        GetComponent<Renderer>().sortingOrder = LayerId;
    }
}
