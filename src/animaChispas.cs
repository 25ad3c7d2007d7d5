/*
 * Shows three spark objects one at a time, 0.2 s each, once when the component starts; the third
 * stays visible afterwards because nothing hides it.
 */
using System.Collections;
using UnityEngine;

public class animaChispas : MonoBehaviour
{
    public GameObject chis1;
    public GameObject chis2;
    public GameObject chis3;

    void Start()
    {
        anima_chispas();
    }

    void Update()
    {
        
    }

    void anima_chispas()
    {
        StartCoroutine(chisporrea());
    }
    IEnumerator chisporrea()
    {

        muestra_frame(1);
        yield return new WaitForSeconds(0.2f);
        muestra_frame(2);
        yield return new WaitForSeconds(0.2f);
        muestra_frame(3);
        yield return new WaitForSeconds(0.2f);
    }
    /// <summary>
    /// Hides all three and then shows only the one for num; any num other than 1 to 3 leaves all
    /// hidden.
    /// </summary>
    void muestra_frame(int num)
    {
        chis1.SetActive(false);
        chis2.SetActive(false);
        chis3.SetActive(false);
        switch (num)
        {
            case 1:
                chis1.SetActive(true);
                break;
            case 2:
                chis2.SetActive(true);
                break;
            case 3:
                chis3.SetActive(true);
                break;                
        }
    }

}
