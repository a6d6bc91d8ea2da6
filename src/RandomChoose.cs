using UnityEngine;
 
// Shows one randomly chosen item of the list and hides the others
public class RandomChoose : MonoBehaviour
{	
    public GameObject[] ItemList;
	void Start()
	{
        // The int overload excludes the upper bound, so choice lies in 0..Length-1; an empty list
        // makes ItemList[choice] throw.
        int choice = Random.Range(0, ItemList.Length);
        Debug.Log("Randomly chose: "+choice);
        for (int j = 0; j < ItemList.Length;j++)
        {
            // Every item needs a Renderer on its own object, or GetComponent returns null and this
            // throws.
            ItemList[j].transform.GetComponent<Renderer>().enabled = false;
        }
        ItemList[choice].transform.GetComponent<Renderer>().enabled = true;
    }
    void Update()
    {
        
    }
    
}
