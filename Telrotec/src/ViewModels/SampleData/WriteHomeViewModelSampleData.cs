/*
 * Builds a ready-filled write-home view model from a fixed JSON document rather than from a
 * service. The constructor deserializes the literal into a WriteCategory with Newtonsoft.Json and
 * appends its four sections to the inherited Items collection. Every instance therefore shows the
 * same content.
 */
using Newtonsoft.Json;
using Telrotec.Domain.Models;
using Telrotec.ViewModels.Write;

namespace Telrotec.ViewModels.SampleData
{
    public class WriteHomeViewModelSampleData : WriteHomeViewModel
    {
        /// <summary>
        /// Passes null to the base constructor and fills Items itself from the literal below.
        /// </summary>
        public WriteHomeViewModelSampleData()
            : base(null)
        {
            // The top-level keys wordcard, feeling, create and notebook map onto WriteCategory's
            // like-named properties, and the escaped slashes in the URLs deserialize to plain
            // slashes.
            var json = @"{""wordcard"":{""number"":865,""type"":1,""postsfrom"":""wordcard"",""fromid"":""54ca1c568ead0eb353000105"",""title"":""个人,体验"",""card_pic"":""http:\/\/images.example\/wordcard\/2015\/ff06dffb1ff1962bc4c45516eb349773.jpg"",""name"":""词卡""},""feeling"":{""title"":""渐渐不再笃信，太过美丽的故事"",""content"":""失望的感觉当然不好受，小时候已经领教多次，大人们随意给承诺，又随意否定掉，我们感到愤怒、悲伤、错愕和怨恨，这些情绪却不成系统，缠绕成巨大的无奈、无助、无力和委屈。\n冷水浇灭热血，耳光打掉期望，一个失望垒一个失望，你踏着它们度过青春期，看雾蒙蒙的窗外，百感交集。\n失望会让自己防备全无，所以我们害怕失望。渐渐对皆大欢喜持一分怀疑，在热闹中站在可有可无的位置。\n希望是什么？希望是甜的糖，是飞天的云，是终点在望。而失望就是一粒沙外涂厚厚的糖衣，是逼真的海市蜃楼，是进入宝藏发现空空如也，是一段美好姻缘，终结于欺骗。\n但走到如今，靠的还是希望。失望只是插曲，它会让你停下来，想一想，再换另一个希望。\n这期知觉，说说失望。"",""banner_pic"":""http:\/\/images.example\/upload\/20150126\/6db61b24b141a5f04719a2394ac2c430.JPG"",""story_pic"":""http:\/\/images.example\/upload\/20150126\/c60f78a03b81b1a1f7a446b705560b44.JPG"",""number"":163,""name"":""知觉"",""postsfrom"":""feeling"",""fromid"":""54c620718ead0e100a000118"",""story_desc"":""From：陈赫\n陈赫/男/福建/演员\n\n最近娱乐圈最热点，就是陈赫离婚。\n陈赫在微博发公开信求原谅，离婚是私事，实在没必要弄成敌我双方。真正让网民抓住不放的，是其中的欺骗。有人推断，陈赫半年前离婚之后，还出版了一本秀恩爱的新书，跟妻子许倩录制真人秀节目，《时尚芭莎》2月刊还有他向许倩示爱的新采访。\n分开之后，为了树立“好男人”形象，还演恩爱戏给人看，这就有点恶心了。娱乐圈水太深，童话里都是骗人的。要学会适时脱戏，免得遭遇残酷真相，错觉人生艰难。\n\n渐渐不再笃信，太过美丽的故事""},""create"":{""number"":13,""title"":""用文字，创世界"",""name"":""创"",""content"":""活动阐述：\n2014年，有些事，值得写一写\n\n一年到头，总有些事，值得写一写。\n旅途中遇见难忘的人，值得用文字纪念。\n生活中听到的奇闻怪事，值得为此添上开头与结尾。\n快乐或忧伤，平淡或离奇，爱与不爱，自己的感悟或是他人的故事。\n只要下笔，就是交代、释怀、告别和成长。\n有些事缺枝少节，说出来也许难有人信，但认真写下来，总会有人懂。\n\n字数要求：\n1500字—5000字\n\n文体要求：\n小说、散文、杂文、寓言、童话、报告文学均可。\n\n详情链接：http:\/\/www.writing.example\/create"",""banner_pic"":""http:\/\/images.example\/upload\/20141008\/8bb82e0c55c86cc31108b2b83b2a7401.PNG""},""notebook"":{""title"":""随心自由书写自己的文字"",""fromid"":""5432a1cc8ead0eac1a000027"",""name"":""自由写作"",""postsfrom"":""note"",""content"":""“哪怕没有什么东西可写，我每天也肯定在书桌前坐上好几个小时，独自一人集中精力。”  —— 雷蒙特·钱德勒""}}";
            var category = JsonConvert.DeserializeObject<WriteCategory>(json);
            // Items receive the sections in this order: wordcard, feeling, create, notebook.
            Items.Add(category.Wordcard);
            Items.Add(category.Feeling);
            Items.Add(category.Create);
            Items.Add(category.Notebook);
        }
    }
}
