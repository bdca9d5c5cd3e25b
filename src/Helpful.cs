using System.Collections.Generic;
using UnityEngine;

/*
 * Helpful class used to ease Unity development. Handles things like object Instantiation and 
 * get components of childs.
 */
public static class Helpful {
	//Get all childs of particular type
	public static void GetAllChildren<T>(this GameObject go, List<T> list) where T:Component
    { 
        T tmp = null;  
        for(int i=0; i<go.transform.childCount; i++)  {   
            // Only direct children are checked; a component deeper in the tree is not found.
            tmp = go.transform.GetChild(i).GetComponent<T>();
            if(tmp!=null) {
            	list.Add(tmp);
            }
        }
    }
	//Get all childs of an object of particular type, with tag "tag"
	public static void GetAllChildren<T>(this GameObject go, List<T> list, string tag) where T:Component
    {
	    Transform child = null;
	    T tmp=null;
        for(int i=0; i<go.transform.childCount; i++) {
	        child = go.transform.GetChild(i);
	        // Children with the tag are grouping objects: their own children are collected, while
	        // the tagged object itself is never added.
	        if(child.tag==tag) {
		        for(int j=0; j<child.transform.childCount; j++) {
			        tmp = child.transform.GetChild(j).GetComponent<T>();
			        if(tmp!=null) {
				        // Results are added to the caller's list without clearing it, so calling
				        // twice on one list gives duplicates.
				        list.Add(tmp);
			        }
		        }
	        }
        }
    }
}
