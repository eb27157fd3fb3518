/*
 * Exercises the shop, inventory and spirit card pages against queued replies. It covers listing a
 * category, buying with points, the list cooldown and its force flag, and a card purchase along
 * with its error. It also covers putting on and deleting cards, and a voucher buy that unlocks
 * songs. Items builds a store_item_list reply, Label reads a UILabel's text by path, and Sent
 * counts how often a command went out, so each test can check both the request bodies and what the
 * screen shows.
 */
using Raldavik;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Shop, inventory and spirit cards.
    public class ShopTests : GameTest
    {
        static string Items(int category, string items)
        {
            // The server's item_cate is one more than the page index. For example, Items(1, ...)
            // answers with item_cate 2, which matches the request body asserted for page 1.
            return "{\"result\":0,\"item_cate\":" + (category + 1) + ",\"ItemListData\":[" + items + "]}";
        }

        static string Label(string path)
        {
            return Find<UILabel>(path).text;
        }

        static int Sent(string command)
        {
            return Commands.FindAll(c => c == command).Count;
        }

        [Fact]
        public void ItemListShownInItsCategoryAndPointBuyUpdatesCurrencies()
        {
            SignIn();
            Reply("store_item_list", Items(1, "\"{\\\"item_code\\\":201,\\\"item_name\\\":\\\"Points S\\\",\\\"item_price\\\":10}\""));
            Run("MainUIManager LoadPage SHOP 1");
            Assert.Equal(2, Body("store_item_list").Value<int>("item_cate"));
            Assert.Equal("Points S", Label("SHOP/lblItemName_0"));
            // dicShopItemList is keyed first by page index and then by item code, here [1][201].
            Assert.Equal(201, GAME_DATA.dicShopItemList[1][201].item_code);

            Reply("store_point_buy", "{\"result\":0,\"item_code\":201,\"point\":500,\"diamond\":40}");
            Run("MainUIManager/SHOP ClickBuy 0");
            Assert.Equal(201, Body("store_point_buy").Value<int>("item_code"));
            Assert.Equal(500, GAME_DATA.point);
            Assert.Equal("40", Label("StatusBar/lblDiamond"));
            Assert.Equal(GAME_DATA.dicIngameMessage[10], Popup);
        }

        [Fact]
        public void ASecondListWithinTheCoolDownIsSentOnlyWhenForced()
        {
            SignIn();
            Reply("store_item_list", Items(3, ""));
            Run("MainUIManager LoadPage SHOP 3");
            // Within the cooldown, a second list request without the force flag is not sent.
            // Passing true sends it anyway, which makes the count 2.
            Run("NetworkManager GetStoreItemList 3 false");
            Assert.Equal(1, Sent("store_item_list"));
            Run("NetworkManager GetStoreItemList 3 true");
            Assert.Equal(2, Sent("store_item_list"));
        }

        [Fact]
        public void ABoughtCardIsShownAndTheVouchersRefetched()
        {
            SignIn();
            Reply("store_item_list", Items(2, ""));
            Reply("store_card_buy", "{\"result\":0,\"item_code\":301,\"point\":500,\"diamond\":20,\"card_id\":9,\"grade\":2,\"star\":1}");
            Reply("inventory_list", "{\"result\":0,\"ItemListData\":[\"{\\\"item_code\\\":704001,\\\"item_count\\\":2}\",\"{\\\"item_code\\\":701001,\\\"item_count\\\":1}\"]}");
            Run("MainUIManager LoadPage SHOP 2");
            Run("NetworkManager GetStoreCardBuy 301");
            Assert.Equal("9", Label("SpiritOpen/lblCard"));
            Assert.Equal("grade 2 star 1", Label("SpiritOpen/lblGrade"));
            Assert.Equal("20", Label("StatusBar/lblDiamond"));
            Assert.Equal("2 / 0 / 0", Label("SHOP/lblVoucher"));
            Assert.Equal("1", ProfileEditScript.instance.lblNicknameVoucher.text);

            Reply("store_card_buy", "{\"result\":4109}");
            Run("NetworkManager GetStoreCardBuy 301");
            // An error result from store_card_buy opens the in-game message popup for that case.
            Assert.Equal(GAME_DATA.dicIngameMessage[87], Popup);
        }

        [Fact]
        public void CardListMainAndDeleteReachTheSpiritPage()
        {
            SignIn();
            // Zeroed so that the 80 shown later can only come from the card_delete reply.
            GAME_DATA.point = 0;
            Reply("card_list", "{\"result\":0,\"CardListData\":[\"{\\\"card_idx\\\":10,\\\"card_id\\\":3}\",\"{\\\"card_idx\\\":11,\\\"card_id\\\":4,\\\"main_card\\\":1}\"]}");
            Run("MainUIManager LoadPage SPIRIT");
            // Card 11 carries main_card 1, so it is listed first even though the reply gives it
            // second.
            Assert.Equal("4 grade 0 star 0 MAIN", Label("SPIRIT/lblCard_0"));
            Assert.Equal("3 grade 0 star 0", Label("SPIRIT/lblCard_1"));

            Reply("card_main", "{\"result\":0,\"CardData\":[\"{\\\"card_idx\\\":10,\\\"card_id\\\":3}\"],\"CardDataExp\":40}");
            Run("MainUIManager/SPIRIT ClickPutOn 1");
            Assert.Equal(10, Body("card_main").Value<long>("card_idx"));
            // card_main answers with card 10, which keeps slot 1 and becomes MAIN. Its CardDataExp
            // of 40 is stored as that card's exp.
            Assert.Equal("3 grade 0 star 0 MAIN", Label("SPIRIT/lblCard_1"));
            Assert.Equal(40, GAME_DATA.dicSpiritCardlist[10].exp);

            Reply("card_delete", "{\"result\":0,\"card_idx\":11,\"point\":80}");
            Run("MainUIManager/SPIRIT ClickDelete 0");
            // Deleting slot 0 removes card 11. Card 10 moves up to slot 0 and slot 1 is left
            // blank.
            Assert.Equal("3 grade 0 star 0 MAIN", Label("SPIRIT/lblCard_0"));
            Assert.Equal("", Label("SPIRIT/lblCard_1"));
            Assert.Equal("80", Label("StatusBar/lblPoint"));
        }

        [Fact]
        public void AVoucherBuyOpensTheLockedSongs()
        {
            SignIn();
            Run("MainUIManager LoadPage MUSICLIST");
            Transform row = GameObject.Find("objScrollView/0").transform;   // song 4, cost 50
            Assert.True(row.Find("objLock").gameObject.activeSelf);
            Reply("store_voucher_buy", "{\"result\":0,\"point\":1,\"diamond\":2,\"song_voucher_utc\":1865600000}");
            Run("NetworkManager GetStoreVoucherBuy 501");
            // song_voucher_utc in the reply unlocks the row that is already on screen, with no
            // page reload in between.
            Assert.False(row.Find("objLock").gameObject.activeSelf);
            Assert.Equal("2", Label("StatusBar/lblDiamond"));
            Assert.Equal(GAME_DATA.dicIngameMessage[10], Popup);
        }
    }
}
