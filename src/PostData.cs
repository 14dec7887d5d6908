// What the REST server receives with a summary event: the session's date, number and day since the first
// launch, and the ads watched since the last report and in all.
public class PostData
{
    public string date;
    public int current_session;
    public int days;
    public int current_adwatch;
    public int total_adwatch;
}
