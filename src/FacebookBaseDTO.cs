/*
 * Data classes whose public fields mirror the JSON of Facebook Graph responses for the user and
 * their friends. Every class derives from FacebookBaseDTO, so ToString on any of them yields its
 * fields as pretty-printed JSON through the Prime31 encoder, or an empty string when the formatter
 * returns null. FacebookFriendsResult pairs a list of friends with next and previous paging links.
 * FacebookMeResult nests hometown and location objects that carry only an id and a name.
 */
using System;
using System.Collections.Generic;
using Prime31;

public class FacebookBaseDTO
{
    public FacebookBaseDTO()
    {
    }

    public override string ToString()
    {
        return JsonFormatter.prettyPrint(Json.encode(this)) ?? string.Empty;
    }
}

public class FacebookFriendsResult : FacebookBaseDTO
{
    public FacebookResultsPaging paging;
    /// <summary>
    /// Starts as an empty list, so code reading it need not check for null when the response had no
    /// entries.
    /// </summary>
    public List<FacebookFriend> data = new List<FacebookFriend>();

    public FacebookFriendsResult()
    {
    }
}

public class FacebookResultsPaging : FacebookBaseDTO
{
    public string next;
    public string previous;

    public FacebookResultsPaging()
    {
    }
}

public class FacebookFriend : FacebookBaseDTO
{
    public string name;
    public string id;

    public FacebookFriend()
    {
    }
}

public class FacebookMeResult : FacebookBaseDTO
{
    public string id;
    public string name;
    public string first_name;
    public string last_name;
    public string link;
    public string username;
    public FacebookMeResult.FacebookMeHometown hometown;
    public FacebookMeResult.FacebookMeLocation location;
    public string gender;
    public string email;
    public int timezone;
    public string locale;
    public bool verified;
    public DateTime updated_time;

    public FacebookMeResult()
    {
    }

    public class FacebookMeHometown : FacebookBaseDTO
    {
        public string id;
        public string name;

        public FacebookMeHometown()
        {
        }
    }

    public class FacebookMeLocation : FacebookBaseDTO
    {
        public string id;
        public string name;

        public FacebookMeLocation()
        {
        }
    }
}
