/*
 * Item kinds numbered from 0 in order; Last follows Bed and so equals 40, the count of items.
 */
using UnityEngine;

public enum TypeItem{
	Axe,
	HpBottle,
	Meat,
	Torch,
	Coin,
	Stick,
	Log,
	Board,
	WorkTable,
	BonFire,
	Stone,
	StoneBlock,
	StoneWall,
	Crystal,
	PickAxe,
	House1,
	House2,
	House3,
	Spear,
	Bow,
	Arrows,
	WoodWall,
	Carpet,
	Tent,
	Banana,
	Apple,
	CookingPot,
	RoastedMeat,
	BadWater,
	FreshWater,
	BananaCoctail,
	Bucket,
	Rope,
	SeaPlant,
	WhiteFlower,
	Suede,
	Leather,
	Feather,
	Wool,
	Bed,


	Last

}
