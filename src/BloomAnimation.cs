/*
 * Shows the shared BloomLight at this object's x and y, turns this object 40 degrees every 0.3 s
 * until OverXuanZhuan clears the flag, and fades it out after 3.5 s.
 */
using UnityEngine;

public class BloomAnimation : MonoBehaviour
{
    GameObject bloomLight;
    bool isXuanZhuan = true;
    void Start()
    {
         bloomLight = LevelController.instance.transform.Find("BloomLight").gameObject ;
         bloomLight.SetActive(true);
         bloomLight.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
         InvokeRepeating("XuanZhuan",0,0.3f);
         Invoke("MoveX", 3.5f);
    }
    void MoveX()
    {
        LeanTween.alpha(gameObject, 0, 1);
    }
    void XuanZhuan()
    {
        if (isXuanZhuan)
            LeanTween.rotateZ(gameObject, transform.localEulerAngles.z + 40, 0.3f);
    }
    public void PlayAnimation(int Star)
    {
        // Star 3 fires the trigger "Bloom3", so the Animator needs a trigger for each star value
        // used.
        transform.GetComponent<Animator>().SetTrigger("Bloom" + Star);  
    }
    void OverXuanZhuan()
    {
        isXuanZhuan = false;
    }  
}
