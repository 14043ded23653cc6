using UnityEngine;

namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// The game's speed scales for obstacles and characters, and the delta time they give.
    /// </summary>
    public static class GameDeltaTime
    {
        private static float m_obstacleSpeedScale = 1f;
        private static float m_characterSpeedScale = 1f;
        /// <summary>
        /// Frames in which the scales were last set (-2: never)
        /// </summary>
        private static int m_obstacleScaleFrame = -2;
        private static int m_characterScaleFrame = -2;

        public static float ObstacleSpeedScale
        {
            get { return m_obstacleSpeedScale; }
            set
            {
                m_obstacleSpeedScale = value;
                m_obstacleScaleFrame = Time.frameCount;
            }
        }

        public static float CharacterSpeedScale
        {
            get { return m_characterSpeedScale; }
            set
            {
                m_characterSpeedScale = value;
                m_characterScaleFrame = Time.frameCount;
            }
        }

        /// <summary>
        /// True in the frame the obstacle scale was set and the next, so the next pre-update sees
        /// the change even when it was set after this frame's one (by a coroutine or the host).
        /// </summary>
        public static bool ObstacleScaleChanged
        {
            get { return Changed(m_obstacleScaleFrame); }
        }

        /// <summary>
        /// True in the frame the character scale was set and the next.
        /// </summary>
        public static bool CharacterSpeedScaleChanged
        {
            get { return Changed(m_characterScaleFrame); }
        }

        /// <summary>
        /// The scale for the impact; objects of no impact always run at 1.
        /// </summary>
        /// <param name="_impact">Which scale the object follows</param>
        public static float GetSpeedScale(DeltaTimeImpact _impact)
        {
            if (_impact == DeltaTimeImpact.OBSTACLE_IMPACT)
                return m_obstacleSpeedScale;
            if (_impact == DeltaTimeImpact.CHARACTER_IMPACT)
                return m_characterSpeedScale;
            return 1f;
        }

        private static bool Changed(int _frameSet)
        {
            return Time.frameCount == _frameSet || Time.frameCount == _frameSet + 1;
        }

        /// <summary>
        /// This frame's delta time, scaled for the impact.
        /// </summary>
        /// <param name="_impact">Which scale the object follows</param>
        public static float GetDeltaTime(DeltaTimeImpact _impact)
        {
            return Time.deltaTime * GetSpeedScale(_impact);
        }
    }
}
