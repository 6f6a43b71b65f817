/*
 * Counts a simulated game clock down while wall time elapses, scaling a wall-time segment onto a
 * longer or shorter simulated span. setTime fixes the scale and leaves the clock paused, so start
 * must be called before update advances it. update hands back any milliseconds the clock could not
 * use, which is the whole input while paused.
 */
using UnityEngine;

[System.Serializable]
public class Clock {
	[System.NonSerializedAttribute]
	static double MINUTE_TO_SECONDS = 60;
	[System.NonSerializedAttribute]
	static double SECONDS_TO_MINUTE = 0.0166666675359352f;
	[System.NonSerializedAttribute]
	static double SECONDS_TO_MILLISECONDS = 1000;
	double m_wallToSimMultiplier;
	int m_secondsPerSegment;
	double m_elapsedMS;
	int m_maxElapsedMS;
	int m_minutes;
	double m_seconds;
	bool m_paused;
	public Clock(int p_minutesWall, int p_secondsWall, int p_minutesSim, int p_secondsSim) {
		setTime(p_minutesWall, p_secondsWall, p_minutesSim, p_secondsSim);
	}
    public Clock(int p_minutesWall, int p_secondsWall, int p_minutesSim) : this (p_minutesWall, p_secondsWall, p_minutesSim, 0){}
    public Clock(int p_minutesWall, int p_secondsWall) : this (p_minutesWall, p_secondsWall, 12, 0){}
    public Clock(int p_minutesWall) : this (p_minutesWall, 0, 12, 0){}
    public Clock() : this (1, 0, 12, 0){}
	public void setTime(int p_minutesWall, int p_secondsWall, int p_minutesSim, int p_secondsSim) {
		m_secondsPerSegment = (int)(p_minutesWall*MINUTE_TO_SECONDS+p_secondsWall);
		// Simulated seconds per wall millisecond; with the defaults, 720 simulated seconds over
		// 60000 ms gives 0.012.
		m_wallToSimMultiplier = (p_minutesSim*MINUTE_TO_SECONDS+p_secondsSim)/(m_secondsPerSegment*SECONDS_TO_MILLISECONDS);
		m_maxElapsedMS = (int)(m_secondsPerSegment*SECONDS_TO_MILLISECONDS);
		m_elapsedMS = 0;
		m_paused = true;
		updateSimTime();
	}
#region getter
	public int minutesSim {
		get {
			return m_minutes;
		}
	}
	public int secondsSim {
		get {
			return (int)m_seconds;
		}
	}
#endregion getter
	public void start() {
		m_paused = false;
	}
	public void stop() {
		m_paused = true;
	}
	public void reset() {
		m_elapsedMS = 0;
		m_paused = true;
		updateSimTime();
	}
	public bool isExpired() {
		return m_elapsedMS >= m_maxElapsedMS;
	}
	public int update(double p_milliseconds, bool p_realTime) {
		int simMs = 0;
		if (m_paused)
			return (int)p_milliseconds;
		m_elapsedMS = m_elapsedMS+p_milliseconds;
		// Time past the end is clamped and returned: at 59000 ms elapsed of 60000, an update of
		// 1500 returns 500.
		if (m_elapsedMS > m_maxElapsedMS) {
			simMs = (int)(m_elapsedMS-m_maxElapsedMS);
			m_elapsedMS = m_maxElapsedMS;
		}
		updateSimTime();
		return simMs;
	}
	public int update(double p_milliseconds) {
		return update(p_milliseconds, false);
	}
	public void end() {
		// Only moves elapsed time to the end; the displayed minutes and seconds keep their old
		// values until the next update or reset.
		m_elapsedMS = m_maxElapsedMS;
	}
	void updateSimTime() {
		// This is the remaining simulated time, so the display falls from the full span to zero;
		// at elapsed 0 with the defaults, 720 seconds shows 12 minutes 0 seconds.
		double seconds = m_wallToSimMultiplier*(m_maxElapsedMS-m_elapsedMS);
		m_minutes = (int)(seconds*SECONDS_TO_MINUTE);
		m_seconds = seconds-m_minutes*MINUTE_TO_SECONDS;
	}
	public double simTime(double p_wallTime) {
		if (m_paused)
			return 0;
		// Treats the input as wall seconds and converts it to milliseconds before scaling.
		// realTime below is its inverse but ignores pausing.
		return m_wallToSimMultiplier*p_wallTime*SECONDS_TO_MILLISECONDS;
	}
	public double realTime(double p_simTime) {
		return p_simTime/(m_wallToSimMultiplier*SECONDS_TO_MILLISECONDS);
	}
}
