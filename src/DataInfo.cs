/*
 * Plain data classes that hold what the game server's JSON carries: a player, a leaderboard row, a
 * pet, and a config that can nest a store price list and a pay price list. The role and pet
 * entries in the store each carry a table of per-level rows. The classes have no logic; the parser
 * tests show how JSON keys and values land in these fields.
 */
using System.Collections.Generic;

/* ------------------------------------
 * The game's data classes, as ParseJSON fills them from the game server's JSON
 * ------------------------------------
 */
public class Player_info
{
	public int user_id;
	public string nick_name;
	public int area_id;
	public int zone_id;
	public int coin;
	public int gem;
	public int ticket;
	/// <summary>
	/// When the JSON has no ticket_time, the parser tests expect this field to hold 100.
	/// </summary>
	public int ticket_time;
	/// <summary>
	/// Filled by splitting comma text: "1,0,1" gives {"1","0","1"}, and buff_info is split the same
	/// way.
	/// </summary>
	public string[] role_info;
	public string[] buff_info;
}

public class Rank_info
{
	public int rank;
	public int week_score;
	/// <summary>
	/// The parser tests fill this field and the next from the JSON keys week_role_id and
	/// week_role_lv, not from keys with these names.
	/// </summary>
	public int week_charactor_id;
	public int week_charactor_lv;
	public int is_self;
	public string nick_name;
}

public class Config_info
{
	public int store_update_status;
	public int pay_update_status;
	/// <summary>
	/// With store_update_status 0 the parser tests expect this field to stay null, and
	/// pay_update_info stays null with pay_update_status 0.
	/// </summary>
	public Store_info store_update_info;
	public Pay_info pay_update_info;
}

public class Store_info
{
	public int version_id;
	public List<Buff_price> buff_price;
	public List<Coin_price> coin_price;
	public List<Ticket_price> ticket_price;
	public List<Role_price> role_price;
	public List<Pet_price> pet_price;
}

public class Pay_info
{
	public int version_id;
	public List<Gem_price> gem_price;
	public List<Role_gem_price> role_gem_price;
}

public class Gem_price
{
	public int gem;
	public float pay;
	public string pic;
}

public class Role_gem_price
{
	public int role_id;
	public float pay;
	public string pic;
}

public class Buff_price
{
	public int type;
	public int value;
}

public class Coin_price
{
	public int value;
	public int coin;
}

public class Ticket_price
{
	public int type;
	public int value;
	public int ticket;
}

public class Role_price
{
	public int id;
	public int max_lv;
	public int own_type;
	public int own_value;
	public int skill_type;
	public string skill_desc;
	public int max_hp;
	public float max_skill_value;
	public float max_score_add;
	public float max_coin_add;
	/// <summary>
	/// One row per level; in the parser tests lv 1 and 2 keep their JSON order.
	/// </summary>
	public List<Role_level_price> role_level_price;
}

public class Role_level_price
{
	public int lv;
	public int type;
	public int value;
	public int hp;
	public float coin_add;
	public float score_add;
	public float skill_value;
}

public class Pet_price
{
	public int id;
	public string name;
	public string show_name;
	public string qua;
	public int max_lv;
	public int own_type;
	public int own_value;
	public int skill_type;
	public string skill_desc;
	public float max_skill_value;
	public List<Pet_level_price> pet_level_price;
}

public class Pet_level_price
{
	public int lv;
	public int type;
	public int value;
	public float skill_value;
}

public class Pet_info
{
	public int pet_id;
	public int pet_lv;
	public int extra_type;
	public float extra_value;
}
