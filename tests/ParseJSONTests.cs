/*
 * xUnit tests that pass JSON text to ParseJSON's parse methods and compare each field of the
 * returned Player_info, Rank_info, Config_info and Pet_info. Parser adds a new ParseJSON
 * component, whose Awake and Start run inside AddComponent, and reads it back through GetInstance.
 */
using UnityEngine;
using Xunit;

public class ParseJSONTests
{
	static ParseJSON Parser()
	{
		new GameObject("Game").AddComponent<ParseJSON>();
		return ParseJSON.GetInstance();
	}

	[Fact]
	public void PlayerInfo()
	{
		// role_info and buff_info arrive as comma-separated strings, and ticket_time is missing
		// from the JSON.
		Player_info player = Parser().Parse_Player_info("{\"user_id\":7,\"nick_name\":\"Ann\",\"area_id\":1,\"zone_id\":2,\"coin\":300,\"gem\":40,\"ticket\":5,\"role_info\":\"1,0,1\",\"buff_info\":\"2,3\"}");
		// Boxed values compare with Equals, so every int must come back as an int; ticket_time is
		// expected as 100 even though the JSON gives none.
		Assert.Equal(new object[]{ 7, "Ann", 1, 2, 300, 40, 5, 100 }, new object[]{ player.user_id, player.nick_name, player.area_id, player.zone_id, player.coin, player.gem, player.ticket, player.ticket_time });
		Assert.Equal(new[]{ "1", "0", "1" }, player.role_info);
		Assert.Equal(new[]{ "2", "3" }, player.buff_info);
	}

	[Fact]
	public void RankInfo()
	{
		// The JSON keys week_role_id and week_role_lv are expected in week_charactor_id and
		// week_charactor_lv.
		Rank_info rank = Parser().Parse_Rank_info("{\"rank\":3,\"week_score\":900,\"week_role_id\":2,\"week_role_lv\":4,\"is_self\":1,\"nick_name\":\"Bo\"}");
		Assert.Equal(new object[]{ 3, 900, 2, 4, 1, "Bo" }, new object[]{ rank.rank, rank.week_score, rank.week_charactor_id, rank.week_charactor_lv, rank.is_self, rank.nick_name });
	}

	[Fact]
	public void ConfigInfo()
	{
		// A verbatim string, where "" stands for one quote. Each list has one row, except the
		// role, which has two level rows.
		Config_info config = Parser().Parse_Config_info(@"{""store_update_status"":1,""pay_update_status"":1,
			""store_update_info"":{""version_id"":8,""buff_price"":[{""type"":1,""value"":20}],""coin_price"":[{""value"":6,""coin"":600}],
				""ticket_price"":[{""type"":2,""value"":3,""ticket"":5}],
				""role_price"":[{""id"":2,""max_lv"":10,""own_type"":1,""own_value"":500,""skill_type"":3,""skill_desc"":""dash"",""max_hp"":4,
					""max_skill_value"":1.5,""max_score_add"":0.2,""max_coin_add"":0.3,
					""role_level_price"":[{""lv"":1,""type"":1,""value"":100,""hp"":3,""coin_add"":0.1,""score_add"":0.1,""skill_value"":1},{""lv"":2,""type"":1,""value"":200,""hp"":4,""coin_add"":0.2,""score_add"":0.2,""skill_value"":1.2}]}],
				""pet_price"":[{""id"":5,""name"":""cat"",""show_name"":""Cat"",""qua"":""A"",""max_lv"":6,""own_type"":2,""own_value"":30,""skill_type"":1,""skill_desc"":""luck"",""max_skill_value"":2.5,
					""pet_level_price"":[{""lv"":1,""type"":2,""value"":10,""skill_value"":0.5}]}]},
			""pay_update_info"":{""version_id"":4,""gem_price"":[{""gem"":60,""pay"":6.5,""pic"":""g1""}],""role_gem_price"":[{""role_id"":2,""pay"":12,""pic"":""r2""}]}}");
		Assert.Equal(1, config.store_update_status);
		Store_info store = config.store_update_info;
		Assert.Equal(8, store.version_id);
		Assert.Equal(20, store.buff_price[0].value);
		Assert.Equal(600, store.coin_price[0].coin);
		Assert.Equal(5, store.ticket_price[0].ticket);
		Role_price role = store.role_price[0];
		// The JSON numbers 1.5 and 0.3 become floats equal to 1.5f and 0.3f, so the boxed compare
		// matches.
		Assert.Equal(new object[]{ 2, 10, 500, "dash", 4, 1.5f, 0.3f }, new object[]{ role.id, role.max_lv, role.own_value, role.skill_desc, role.max_hp, role.max_skill_value, role.max_coin_add });
		// The level rows keep their JSON order, lv 1 then lv 2.
		Assert.Equal(new[]{ 1, 2 }, role.role_level_price.ConvertAll(level => level.lv));
		Assert.Equal(1.2f, role.role_level_price[1].skill_value);
		Pet_price pet = store.pet_price[0];
		Assert.Equal(new object[]{ 5, "cat", "Cat", "A", 6, 2.5f }, new object[]{ pet.id, pet.name, pet.show_name, pet.qua, pet.max_lv, pet.max_skill_value });
		Assert.Equal(10, pet.pet_level_price[0].value);
		// The integer pay 12 in role_gem_price still reads as the float 12f.
		Assert.Equal(new object[]{ 4, 60, 6.5f, "g1", 2, 12f, "r2" }, new object[]{ config.pay_update_info.version_id, config.pay_update_info.gem_price[0].gem,
			config.pay_update_info.gem_price[0].pay, config.pay_update_info.gem_price[0].pic, config.pay_update_info.role_gem_price[0].role_id,
			config.pay_update_info.role_gem_price[0].pay, config.pay_update_info.role_gem_price[0].pic });

		// A status other than 1 leaves that part empty
		config = Parser().Parse_Config_info("{\"store_update_status\":0,\"pay_update_status\":0}");
		// Neither nested key is present here, so both nested objects must come back null.
		Assert.Equal(new object[]{ 0, 0, null, null }, new object[]{ config.store_update_status, config.pay_update_status, config.store_update_info, config.pay_update_info });
	}

	[Fact]
	public void PetInfo()
	{
		Pet_info pet = Parser().Parse_Pet_info("{\"pet_id\":3,\"pet_lv\":2,\"extra_type\":1,\"extra_value\":0.5}");
		// extra_value 0.5 is exactly representable as a float, so 0.5f matches.
		Assert.Equal(new object[]{ 3, 2, 1, 0.5f }, new object[]{ pet.pet_id, pet.pet_lv, pet.extra_type, pet.extra_value });
	}
}
