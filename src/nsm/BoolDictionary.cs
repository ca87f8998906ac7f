/// <summary>
/// String-to-flag map whose MergeFrom copies another map's entries in via Add, so a key already
/// present throws ArgumentException partway through.
/// </summary>
public sealed class BoolDictionary: System.Collections.Generic.Dictionary<string, bool>
{
    public BoolDictionary()
    {
    }

    public void MergeFrom(BoolDictionary other)
		{
			foreach (System.Collections.Generic.KeyValuePair<string, bool> kpr in other)
				Add(kpr.Key, kpr.Value);
		}
}
