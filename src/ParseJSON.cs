/*
 * Turns JSON reply strings into plain data objects for player, rank, pet and shop or payment
 * configuration. Each Parse method parses its string, reads named fields, and converts numbers
 * with Convert.ToInt32 or Convert.ToSingle on the node's text. Nested arrays are handled by
 * turning each element back into text and passing it to the matching Parse method. In this way
 * Parse_Config_info calls Parse_Role_price, which calls Parse_Role_level_price, and likewise for
 * pets, coins, tickets, buffs and gems. Every numeric field's text must be a valid number, or
 * Convert throws and no object is returned. The instance publishes itself through a static field
 * when it awakes.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class ParseJSON : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so GetInstance returns null until then; a later instance's Awake replaces it.
	/// </summary>
	public static ParseJSON parseJSON;
	
	public static ParseJSON GetInstance()
	{
	    return parseJSON;
	}
	
	void Awake()
	{
		parseJSON = this;
	}
	
	public Player_info Parse_Player_info(string info)
	{
		JSONNode data = JSON.Parse(info);
		
		Player_info player_info = new Player_info();
		
		// Each integer is read from the node's text form, so the field must hold digits that
		// Convert.ToInt32 accepts and that fit in an int.
		player_info.user_id = System.Convert.ToInt32(data["user_id"].ToString());
		player_info.nick_name = data["nick_name"].ToString();
		player_info.area_id = System.Convert.ToInt32(data["area_id"].ToString());
		player_info.zone_id = System.Convert.ToInt32(data["zone_id"].ToString());
		player_info.coin = System.Convert.ToInt32(data["coin"].ToString());
		player_info.gem = System.Convert.ToInt32(data["gem"].ToString());
		player_info.ticket = System.Convert.ToInt32(data["ticket"].ToString());
		// ticket_time is not read from the reply; it is always set to 100.
		player_info.ticket_time = 100;
		
		char[] split = new char[1] { ',' };
		
		// role_info and buff_info come as comma-separated text; for example, 1,0,2 becomes three
		// entries. Empty text gives one empty entry, not an empty array.
		string[] role_info = data["role_info"].ToString().Split(split);
		string[] buff_info = data["buff_info"].ToString().Split(split);
		
		player_info.role_info = role_info;
		player_info.buff_info = buff_info;
		
		return player_info;
	}
	
	
	public Rank_info Parse_Rank_info(string info)
	{
		JSONNode data = JSON.Parse(info);
		
		Rank_info rank_info = new Rank_info();
		
		rank_info.rank = System.Convert.ToInt32(data["rank"].ToString());
		rank_info.week_score = System.Convert.ToInt32(data["week_score"].ToString());
		// The reply keys week_role_id and week_role_lv fill the week_charactor fields.
		rank_info.week_charactor_id = System.Convert.ToInt32(data["week_role_id"].ToString());
		rank_info.week_charactor_lv = System.Convert.ToInt32(data["week_role_lv"].ToString());
		// is_self is kept as an int, so callers compare it with a number rather than a bool.
		rank_info.is_self = System.Convert.ToInt32(data["is_self"].ToString());
		rank_info.nick_name = data["nick_name"].ToString();
		
		return rank_info;
	}
	
	public Config_info Parse_Config_info(string info)
	{
		JSONNode data = JSON.Parse(info);
		
		Config_info config_info = new Config_info();
		
		// Each section is parsed only when its status flag is exactly 1. Otherwise the matching
		// info field keeps whatever default Config_info gives it.
		int store_update_status = System.Convert.ToInt32(data["store_update_status"].ToString());
		config_info.store_update_status = store_update_status;
		
		int pay_update_status = System.Convert.ToInt32(data["pay_update_status"].ToString());
		config_info.pay_update_status = pay_update_status;
		
		if (store_update_status == 1)
		{
			Store_info store_info = new Store_info();
			
			// The nested object is turned back into text and parsed again, so that every helper
			// can take a string.
			JSONNode store_data = JSON.Parse(data["store_update_info"].ToString());
			
			store_info.version_id = System.Convert.ToInt32(store_data["version_id"].ToString());
			
			List<Buff_price> buff_price = new List<Buff_price>();
			
			// Elements are added in array order, and an empty array gives an empty list rather
			// than null; the four lists below follow the same pattern.
			for (int i = 0; i < store_data["buff_price"].Count; i++)
			{
				buff_price.Add(Parse_Buff_price(store_data["buff_price"][i].ToString()));
			}
			
			store_info.buff_price = buff_price;
			
			List<Coin_price> coin_price = new List<Coin_price>();
			
			for (int i = 0; i < store_data["coin_price"].Count; i++)
			{
				coin_price.Add(Parse_Coin_price(store_data["coin_price"][i].ToString()));
			}
			store_info.coin_price = coin_price;
			
			
			List<Ticket_price> ticket_price = new List<Ticket_price>();
			
			for (int i = 0; i < store_data["ticket_price"].Count; i++)
			{
				ticket_price.Add(Parse_Ticket_price(store_data["ticket_price"][i].ToString()));
			}
			store_info.ticket_price = ticket_price;
			
			
			List<Role_price> role_price = new List<Role_price>();
			
			for (int i = 0; i < store_data["role_price"].Count; i++)
			{
				role_price.Add(Parse_Role_price(store_data["role_price"][i].ToString()));
			}
			store_info.role_price = role_price;
			
			
			List<Pet_price> pet_price = new List<Pet_price>();
			
			for (int i = 0; i < store_data["pet_price"].Count; i++)
			{
				pet_price.Add(Parse_Pet_price(store_data["pet_price"][i].ToString()));
			}
			store_info.pet_price = pet_price;
			
			config_info.store_update_info = store_info;
		}
		
		
		// The pay section is parsed independently of the store section, so either one, both or
		// neither may be filled.
		if (pay_update_status == 1)
		{
			Pay_info pay_info = new Pay_info();
			
			// As with the store section, the nested object is turned back into text and parsed
			// again.
			JSONNode pay_data = JSON.Parse(data["pay_update_info"].ToString());
			
			pay_info.version_id = System.Convert.ToInt32(pay_data["version_id"].ToString());
			
			List<Gem_price> gem_price = new List<Gem_price>();
			
			for (int i = 0; i < pay_data["gem_price"].Count; i++)
			{
				gem_price.Add(Parse_Gem_price(pay_data["gem_price"][i].ToString()));
			}
			
			pay_info.gem_price = gem_price;
			
			List<Role_gem_price> role_gem_price = new List<Role_gem_price>();
			
			for (int i = 0; i < pay_data["role_gem_price"].Count; i++)
			{
				role_gem_price.Add(Parse_Role_gem_price(pay_data["role_gem_price"][i].ToString()));
			}
			
			pay_info.role_gem_price = role_gem_price;
			
			config_info.pay_update_info = pay_info;
		}
		
		
		return config_info;
	}
	
	
	
	public Gem_price Parse_Gem_price(string info)
	{
		JSONNode data = JSON.Parse(info);
		
		Gem_price gem_price = new Gem_price();
		
		gem_price.gem = System.Convert.ToInt32(data["gem"].ToString());
		// pay is read with Convert.ToSingle, which uses the current culture's decimal separator.
		gem_price.pay = System.Convert.ToSingle(data["pay"].ToString());
		gem_price.pic = data["pic"].ToString();
		
		return gem_price;
	}
	
	public Role_gem_price Parse_Role_gem_price(string info)
	{
		JSONNode data = JSON.Parse(info);
		
		Role_gem_price role_gem_price = new Role_gem_price();
	
		role_gem_price.role_id = System.Convert.ToInt32(data["role_id"].ToString());
		// role_id is read as an int and pay as a float, using the same culture rule as in
		// Parse_Gem_price.
		role_gem_price.pay = System.Convert.ToSingle(data["pay"].ToString());
		role_gem_price.pic = data["pic"].ToString();
		
		return role_gem_price;
	}
	
	public Buff_price Parse_Buff_price(string info)
	{
		JSONNode data = JSON.Parse(info);
		
		Buff_price buff_price = new Buff_price();
		
		buff_price.type = System.Convert.ToInt32(data["type"].ToString());
		buff_price.value = System.Convert.ToInt32(data["value"].ToString());
		
		return buff_price;
	}
	
	public Coin_price Parse_Coin_price(string info)
	{
		JSONNode data = JSON.Parse(info);
		
		Coin_price coin_price = new Coin_price();
		
		coin_price.value = System.Convert.ToInt32(data["value"].ToString());
		coin_price.coin = System.Convert.ToInt32(data["coin"].ToString());
		
		return coin_price;
	}
	
	public Ticket_price Parse_Ticket_price(string info)
	{
		JSONNode data = JSON.Parse(info);
		
		Ticket_price ticket_price = new Ticket_price();
		
		ticket_price.type = System.Convert.ToInt32(data["type"].ToString());
		ticket_price.value = System.Convert.ToInt32(data["value"].ToString());
		// Reads three integer fields: type, value and ticket.
		ticket_price.ticket = System.Convert.ToInt32(data["ticket"].ToString());
		
		return ticket_price;
	}
	
	public Role_price Parse_Role_price(string info)
	{
		JSONNode data = JSON.Parse(info);
		
		Role_price role_price = new Role_price();
		
		role_price.id = System.Convert.ToInt32(data["id"].ToString());
		role_price.max_lv = System.Convert.ToInt32(data["max_lv"].ToString());
		
		role_price.own_type = System.Convert.ToInt32(data["own_type"].ToString());
		role_price.own_value = System.Convert.ToInt32(data["own_value"].ToString());
		role_price.skill_type = System.Convert.ToInt32(data["skill_type"].ToString());
		role_price.skill_desc = data["skill_desc"].ToString();
		
		role_price.max_hp = System.Convert.ToInt32(data["max_hp"].ToString());
		// The max_ fields are floats except max_hp, which is read as an int.
		role_price.max_skill_value = System.Convert.ToSingle(data["max_skill_value"].ToString());
		
		role_price.max_score_add = System.Convert.ToSingle(data["max_score_add"].ToString());
		role_price.max_coin_add = System.Convert.ToSingle(data["max_coin_add"].ToString());

		
		List<Role_level_price> level_price = new List<Role_level_price>();
		
		for (int i = 0; i < data["role_level_price"].Count; i++)
		{
			// Levels keep the order the server sends; they are not sorted by lv.
			level_price.Add(Parse_Role_level_price(data["role_level_price"][i].ToString()));
		}
		
		role_price.role_level_price = level_price;
		
		return role_price;
	}
	
	public Role_level_price Parse_Role_level_price(string info)
	{
		JSONNode data = JSON.Parse(info);
		
		Role_level_price role_level_price = new Role_level_price();
		
		role_level_price.lv = System.Convert.ToInt32(data["lv"].ToString());
		role_level_price.type = System.Convert.ToInt32(data["type"].ToString());
		role_level_price.value = System.Convert.ToInt32(data["value"].ToString());
		
		role_level_price.hp = System.Convert.ToInt32(data["hp"].ToString());
		// hp is an int, while coin_add, score_add and skill_value are floats.
		role_level_price.coin_add = System.Convert.ToSingle(data["coin_add"].ToString());
		role_level_price.score_add = System.Convert.ToSingle(data["score_add"].ToString());
		role_level_price.skill_value = System.Convert.ToSingle(data["skill_value"].ToString());
		
		return role_level_price;
	}
	
	public Pet_price Parse_Pet_price(string info)
	{
		JSONNode data = JSON.Parse(info);
		
		Pet_price pet_price = new Pet_price();
		
		pet_price.id = System.Convert.ToInt32(data["id"].ToString());
		pet_price.name = data["name"].ToString();
		pet_price.show_name = data["show_name"].ToString();
		// qua is kept as text, like name and show_name.
		pet_price.qua = data["qua"].ToString();
		
		pet_price.max_lv = System.Convert.ToInt32(data["max_lv"].ToString());
		
		
		pet_price.own_type = System.Convert.ToInt32(data["own_type"].ToString());
		pet_price.own_value = System.Convert.ToInt32(data["own_value"].ToString());
		pet_price.skill_type = System.Convert.ToInt32(data["skill_type"].ToString());
		pet_price.skill_desc = data["skill_desc"].ToString();
		pet_price.max_skill_value = System.Convert.ToSingle(data["max_skill_value"].ToString());
		
		List<Pet_level_price> pet_level_price = new List<Pet_level_price>();
		
		for (int i = 0; i < data["pet_level_price"].Count; i++)
		{
			// Each pet level element goes through Parse_Pet_level_price in array order; an empty
			// array gives an empty list.
			pet_level_price.Add(Parse_Pet_level_price(data["pet_level_price"][i].ToString()));
		}
		pet_price.pet_level_price = pet_level_price;
		
		
		return pet_price;
	}
	
	public Pet_level_price Parse_Pet_level_price(string info)
	{
		JSONNode data = JSON.Parse(info);
		
		Pet_level_price pet_level_price = new Pet_level_price();
		
		pet_level_price.lv = System.Convert.ToInt32(data["lv"].ToString());
		
		pet_level_price.type = System.Convert.ToInt32(data["type"].ToString());
		pet_level_price.value = System.Convert.ToInt32(data["value"].ToString());
		// Only skill_value is a float; lv, type and value must be integers.
		pet_level_price.skill_value = System.Convert.ToSingle(data["skill_value"].ToString());
		
		return pet_level_price;
	}
	
	public Pet_info Parse_Pet_info(string info)
	{
		JSONNode data = JSON.Parse(info);
		
		Pet_info pet_info = new Pet_info();
		
		pet_info.pet_id = System.Convert.ToInt32(data["pet_id"].ToString());
		
		pet_info.pet_lv = System.Convert.ToInt32(data["pet_lv"].ToString());
		
		pet_info.extra_type = System.Convert.ToInt32(data["extra_type"].ToString());
		// extra_value is a float, while the pet id, level and extra_type are integers.
		pet_info.extra_value = System.Convert.ToSingle(data["extra_value"].ToString());
		
		return pet_info;
	}
	
	
}
