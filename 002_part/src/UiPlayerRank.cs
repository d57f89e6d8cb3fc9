/*
 * Player ranking row that sets a ping number and a name. It draws its background, ping and name
 * itself, inside a GUI group placed at the control's own rect.
 */
using UnityEngine;
using System;

[Serializable]
public class UiPlayerRank : UiControl
{
    public UiBox _backgroundImage;
    public UiNumber _pingImage;
    public UiLabel _playerName;

    public virtual void SetPingValue(int val)
    {
        _pingImage.SetCurValue(val);
    }

    public virtual void SetPlayerName(string name)
    {
        _playerName.SetText(name);
    }

	protected override void Draw( UiRenderState renderState )
    {
        // Drawing happens only on repaint events. Every other IMGUI event returns at once, so the
        // children are not rendered for them.
        if (Event.current.type != EventType.repaint)
        {
            return;
        }
		GUI.BeginGroup(GetRect());
        _backgroundImage.Render(renderState);
		_pingImage.Render(renderState);
		_playerName.Render(renderState);
		GUI.EndGroup();
	}
}
