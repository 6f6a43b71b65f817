/*
 * Reuses the half-time window unchanged except for the title0 label, which is set to the localized
 * overtime text.
 */
using System;

[Serializable]
public class MatchOvertimeWindow : MatchHalfTimeWindow
{
    public MatchOvertimeWindow(Game p_game): base(p_game)
    {
        _setupOT();
    }

    private void _setupOT()
    {
        var text = getView("title0") as UILabel;
        text.text = Localization.getString("TXT_LABEL_OVERTIME");
    }

    public override void dispose()
    {
        dispose(true, true);
    }
}
