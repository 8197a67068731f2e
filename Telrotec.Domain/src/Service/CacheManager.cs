/*
 * Stores app data as JSON text files in the cache storage area through StorageHelper and reads
 * them back, giving each kind of data its own relative path, either fixed or built from an id.
 * Each public Get/Set pair builds the same path string: Set serializes the value and overwrites
 * the file, while Get reads the file and deserializes it. If the text is null or empty, or fails
 * to parse, Get returns a default supplied by the caller. Nothing is held in memory between calls,
 * so every Get reads storage again. Errors during a save are caught and dropped, so a caller
 * cannot tell whether the write succeeded.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Telrotec.Domain.Models;
using Telrotec.Domain.Models.Group;
using Telrotec.Domain.Models.Read;
using Windows.Storage;
using Calnotec.Common.Storage;

namespace Telrotec.Domain.Service
{
    public class CacheManager
    {
        private const string MainTingRecommendPath = "main_ting_recommend";
        private const string MainTingRadioPath = "main_ting_radio";
        private const string MainTingChannelPath = "main_ting_channel";

        public static async Task<List<TingInfo1>> GetMainTingRecommend()
        {
            // This literal must stay identical to the one in SetMainTingRecommend; if only one of
            // them changes, saved data is never found again.
            var filePath = "cachedata/ting/recommend.db";
            // Passing a fresh empty list as the default means callers get an empty list instead of
            // null when nothing usable is stored.
            return await ReadFile<List<TingInfo1>>(filePath, new List<TingInfo1>());
        }

        public static async Task SetMainTingRecommend(List<TingInfo1> tings)
        {
            var filePath = "cachedata/ting/recommend.db";
            // Each call replaces the whole file with the given list; entries are never merged with
            // earlier contents.
            await SaveFile(filePath, tings);
        }


        public static async Task<List<RadioInfo>> GetMainTingRadio()
        {
            var filePath = "cachedata/ting/radio.db";
            // The generic type here must match the type that SetMainTingRadio serialized, or the
            // JSON may fail to bind and the empty default is returned.
            return await ReadFile<List<RadioInfo>>(filePath, new List<RadioInfo>());
        }

        public static async Task SetMainTingRadio(List<RadioInfo> radios)
        {
            var filePath = "cachedata/ting/radio.db";
            await SaveFile(filePath, radios);
        }

        public static async Task<List<ChannelInfo>> GetMainTingChannel()
        {
            var filePath = "cachedata/ting/channel.db";
            // Channels are cached as one list in channel.db, separate from the per-channel detail
            // files below.
            return await ReadFile<List<ChannelInfo>>(filePath, new List<ChannelInfo>());
        }

        public static async Task SetMainTingChannel(List<ChannelInfo> channels)
        {
            var filePath = "cachedata/ting/channel.db";
            await SaveFile(filePath, channels);
        }


        public static async Task<List<TingInfo1>> GetTingRadioDetail(string radioId)
        {
            // The radio id goes into the file name exactly as given, so radioId "42" maps to
            // cachedata/ting/radio_42.db and each radio keeps its own file.
            var filePath = string.Format("cachedata/ting/radio_{0}.db", radioId);
            return await ReadFile<List<TingInfo1>>(filePath, new List<TingInfo1>());
        }

        public static async Task SetTingRadioDetail(string radioId, List<TingInfo1> tings)
        {
            var filePath = string.Format("cachedata/ting/radio_{0}.db", radioId);
            await SaveFile(filePath, tings);
        }

        public static async Task<List<TingInfo2>> GetTingChannelDetail(int channelId)
        {
            // The integer id is formatted in the current culture, so channelId 7 becomes
            // cachedata/ting/channel_7.db; the detail lists use TingInfo2, not TingInfo1.
            var filePath = string.Format("cachedata/ting/channel_{0}.db", channelId);
            return await ReadFile<List<TingInfo2>>(filePath, new List<TingInfo2>());
        }

        public static async Task SetTingChannelDetail(int channelId, List<TingInfo2> tings)
        {
            var filePath = string.Format("cachedata/ting/channel_{0}.db", channelId);
            await SaveFile(filePath, tings);
        }

        public static async Task<List<Fragment>> GetFragments()
        {
            var filePath = "cachedata/fragments/fragments.db";
            // Fragment lists are stored under several paths in this class; each path is an
            // independent file, so saving one never changes another.
            return await ReadFile<List<Fragment>>(filePath, new List<Fragment>());
        }

        public static async Task SetFragments(List<Fragment> fragments)
        {
            var filePath = "cachedata/fragments/fragments.db";
            await SaveFile(filePath, fragments);
        }

        public static async Task<List<UserInfo>> GetHotAuthor()
        {
            var filePath = "cachedata/user/hot_author.db";
            // Hot authors and hot anchormen use separate files but the same UserInfo list type.
            return await ReadFile<List<UserInfo>>(filePath, new List<UserInfo>());
        }

        public static async Task SetHotAuthor(List<UserInfo> authors)
        {
            var filePath = "cachedata/user/hot_author.db";
            await SaveFile(filePath, authors);
        }

        public static async Task<List<UserInfo>> GetHotAnchorman()
        {
            var filePath = "cachedata/user/hot_anchorman.db";
            return await ReadFile<List<UserInfo>>(filePath, new List<UserInfo>());
        }

        public static async Task SetHotAnchorman(List<UserInfo> authors)
        {
            var filePath = "cachedata/user/hot_anchorman.db";
            await SaveFile(filePath, authors);
        }

        public static async Task<List<Draft>> GetMyDraft()
        {
            var filePath = "cachedata/user/mydraft.db";
            // Drafts are kept only in this single file and are overwritten wholesale by
            // SetMyDraft.
            return await ReadFile<List<Draft>>(filePath, new List<Draft>());
        }

        public static async Task SetMyDraft(List<Draft> drafts)
        {
            var filePath = "cachedata/user/mydraft.db";
            await SaveFile(filePath, drafts);
        }


        public static async Task<List<Fragment>> GetMyFavArticle()
        {
            var filePath = "cachedata/user/myfav_article.db";
            // Favourite articles and favourite tings both hold Fragment lists but use different
            // files.
            return await ReadFile<List<Fragment>>(filePath, new List<Fragment>());
        }

        public static async Task SetMyFavArticle(List<Fragment> articles)
        {
            var filePath = "cachedata/user/myfav_article.db";
            await SaveFile(filePath, articles);
        }

        public static async Task<List<Fragment>> GetMyFavTing()
        {
            var filePath = "cachedata/user/myfav_ting.db";
            return await ReadFile<List<Fragment>>(filePath, new List<Fragment>());
        }

        public static async Task SetMyFavTing(List<Fragment> tings)
        {
            var filePath = "cachedata/user/myfav_ting.db";
            await SaveFile(filePath, tings);
        }


        public static async Task<List<Fragment>> GetHotFragment()
        {
            var filePath = "cachedata/user/hot_fragment.db";
            // Hot and new fragments live under cachedata/user, not cachedata/fragments, which
            // holds the list from GetFragments.
            return await ReadFile<List<Fragment>>(filePath, new List<Fragment>());
        }

        public static async Task SetHotFragment(List<Fragment> fragments)
        {
            var filePath = "cachedata/user/hot_fragment.db";
            await SaveFile(filePath, fragments);
        }

        public static async Task<List<Fragment>> GetNewFragment()
        {
            var filePath = "cachedata/user/new_fragment.db";
            return await ReadFile<List<Fragment>>(filePath, new List<Fragment>());
        }

        public static async Task SetNewFragment(List<Fragment> fragments)
        {
            var filePath = "cachedata/user/new_fragment.db";
            await SaveFile(filePath, fragments);
        }

        public static async Task<List<Fragment>> GetMyFeed()
        {
            var filePath = "cachedata/user/my_feed.db";
            // The feed is cached as one list; paging or appending has to happen in the caller
            // before SetMyFeed.
            return await ReadFile<List<Fragment>>(filePath, new List<Fragment>());
        }

        public static async Task SetMyFeed(List<Fragment> fragments)
        {
            var filePath = "cachedata/user/my_feed.db";
            await SaveFile(filePath, fragments);
        }

        public static async Task<List<ReadItem>> GetReadRecommend()
        {
            var filePath = "cachedata/read/recommend.db";
            // Read recommendations share the file name recommend.db with the ting recommendations,
            // but sit in the read folder, so the two do not collide.
            return await ReadFile<List<ReadItem>>(filePath, new List<ReadItem>());
        }

        public static async Task SetReadRecommend(List<ReadItem> reads)
        {
            var filePath = "cachedata/read/recommend.db";
            await SaveFile(filePath, reads);
        }

        public static async Task<List<ReadAlbum>> GetReadAlbum()
        {
            var filePath = "cachedata/read/album.db";
            // This parameterless overload reads the album list; the string overload below reads
            // one album's detail from a different file.
            return await ReadFile<List<ReadAlbum>>(filePath, new List<ReadAlbum>());
        }

        public static async Task SetReadAlbum(List<ReadAlbum> reads)
        {
            var filePath = "cachedata/read/album.db";
            await SaveFile(filePath, reads);
        }

        public static async Task<List<ReadCategory>> GetReadCategory()
        {
            var filePath = "cachedata/read/category.db";
            // The category list is stored separately from the per-type item lists kept by the
            // string overload.
            return await ReadFile<List<ReadCategory>>(filePath, new List<ReadCategory>());
        }

        public static async Task SetReadCategory(List<ReadCategory> reads)
        {
            var filePath = "cachedata/read/category.db";
            await SaveFile(filePath, reads);
        }

        public static async Task<Fragment> GetArticle(string contentId)
        {
            // The content id becomes the whole file name, so contentId "abc" maps to
            // cachedata/article/abc.db.
            var filePath = string.Format("cachedata/article/{0}.db", contentId);
            // The default is null, so callers must check for null when the article was never
            // cached or fails to parse.
            return await ReadFile<Fragment>(filePath, null);
        }

        public static async Task SetArticle(string contentId, Fragment fragment)
        {
            var filePath = string.Format("cachedata/article/{0}.db", contentId);
            await SaveFile(filePath, fragment);
        }

        public static async Task<ReadAlbumResult> GetReadAlbum(string albumId)
        {
            var filePath = string.Format("cachedata/read/album_{0}.db", albumId);
            // Like GetArticle, this returns null rather than an empty object when no usable album
            // detail is stored.
            return await ReadFile<ReadAlbumResult>(filePath, null);
        }

        public static async Task SetReadAlbum(string albumId, ReadAlbumResult album)
        {
            var filePath = string.Format("cachedata/read/album_{0}.db", albumId);
            await SaveFile(filePath, album);
        }

        public static async Task<List<ReadItem>> GetReadCategory(string type)
        {
            // The type string becomes part of the file name, so type "novel" maps to
            // cachedata/read/category_novel.db.
            var filePath = string.Format("cachedata/read/category_{0}.db", type);
            return await ReadFile<List<ReadItem>>(filePath, new List<ReadItem>());
        }

        public static async Task SetReadCategory(string type, List<ReadItem> readItems)
        {
            var filePath = string.Format("cachedata/read/category_{0}.db", type);
            await SaveFile(filePath, readItems);
        }

        public static async Task<List<Fragment>> GetLivingLab()
        {
            var filePath = "cachedata/read/livinglab.db";
            // Living-lab items sit in the read folder but are stored as Fragment lists.
            return await ReadFile<List<Fragment>>(filePath, new List<Fragment>());
        }

        public static async Task SetLivingLab(List<Fragment> items)
        {
            var filePath = "cachedata/read/livinglab.db";
            await SaveFile(filePath, items);
        }

     

        public static async Task<GroupHomeResult> GetGroupHome()
        {
            var filePath = "cachedata/group/home.db";
            // Both lists are created up front so callers can enumerate HotGroup and HotTopic when
            // no cached home data can be read.
            var defaultValue = new GroupHomeResult { HotGroup = new List<GroupInfo>(), HotTopic = new List<TopicInfo>() };
            return await ReadFile<GroupHomeResult>(filePath, defaultValue);
        }

        public static async Task SetGroupHome(GroupHomeResult groupHome)
        {
            var filePath = "cachedata/group/home.db";
            await SaveFile(filePath, groupHome);
        }

        #region Common


        /// <summary>
        /// The value is serialized with Json.NET default settings; a null value becomes the text
        /// "null", which ReadFile later turns back into null instead of the default.
        /// </summary>
        private static async Task SaveFile(string path, object value)
        {
            try
            {
                var json = JsonConvert.SerializeObject(value);
                // ReplaceExisting overwrites any earlier file at the path, so the stored JSON
                // always reflects only the latest save.
                await StorageHelper.WriteCacheTextAsync(path, json, CreationCollisionOption.ReplaceExisting);
            }
            catch (JsonException e) { }
            catch (Exception e) { }
        }

        /// <summary>
        /// The result is either the deserialized object or the default the caller passed in; that
        /// same default instance is returned, not a copy.
        /// </summary>
        private static async Task<T> ReadFile<T>(string path, T defaultValue)
        {
            var text = await StorageHelper.ReadCacheTextAsync(path);
            // Null or empty text skips parsing and goes straight to the default.
            if (!string.IsNullOrEmpty(text))
            {
                try
                {
                    // If the stored JSON does not match T, the exception is caught and control
                    // falls through to the default below.
                    return JsonConvert.DeserializeObject<T>(text);
                }
                catch (JsonException e) { }
                catch (Exception e) { }
            }

            // Reached both when no text was read and when deserialization threw.
            return defaultValue;
        }


        #endregion

    }
}
