/*
 * Holds one car id and the fragment count needed to exchange it.
 */
using UnityEngine;
using System;

[Serializable]
public class FragmentCfg
{
	public uint mCarID ;             //拆解后可获得碎片的车辆编号
	public uint mFragmentCnt;        //需要的钞票数量
			
	public virtual void Fragment()
	{
		
	}
}
