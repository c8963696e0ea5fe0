/*
 * Data shape for one advert id, its slots and container ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdList
{
	public int id_advert { get; set; }
	public List<AdStruct> slots { get; set; }
	public List<int> containers { get; set; }
}
