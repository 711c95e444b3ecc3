/*
 * Stand-in for WPF's System.Windows.Media.Media3D (PresentationCore), which Mono lacks. It holds
 * only what the mega tree renderer calls: points, vectors and a rotation about an axis through a
 * centre point.
 */
using System;

namespace System.Windows.Media.Media3D
{
    public struct Point3D
    {
        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public struct Vector3D
    {
        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public sealed class AxisAngleRotation3D
    {
        public AxisAngleRotation3D(Vector3D axis, double angle)
        {
            Axis = axis;
            Angle = angle;
        }

        public Vector3D Axis { get; set; }

        /// <summary>The angle in degrees.</summary>
        public double Angle { get; set; }
    }

    public sealed class RotateTransform3D
    {
        private readonly AxisAngleRotation3D m_rotation;
        private readonly Point3D m_center;

        public RotateTransform3D(AxisAngleRotation3D rotation, Point3D center)
        {
            m_rotation = rotation;
            m_center = center;
        }

        /// <summary>
        /// Rotates the point about the axis through the centre (Rodrigues' rotation formula).
        /// </summary>
        public Point3D Transform(Point3D point)
        {
            Vector3D a = m_rotation.Axis;
            double length = Math.Sqrt(a.X * a.X + a.Y * a.Y + a.Z * a.Z);
            double kx = a.X / length, ky = a.Y / length, kz = a.Z / length;
            double theta = m_rotation.Angle * Math.PI / 180.0;
            double cos = Math.Cos(theta), sin = Math.Sin(theta);

            double vx = point.X - m_center.X, vy = point.Y - m_center.Y, vz = point.Z - m_center.Z;
            double dot = kx * vx + ky * vy + kz * vz;
            double cx = ky * vz - kz * vy, cy = kz * vx - kx * vz, cz = kx * vy - ky * vx;

            return new Point3D(
                m_center.X + vx * cos + cx * sin + kx * dot * (1 - cos),
                m_center.Y + vy * cos + cy * sin + ky * dot * (1 - cos),
                m_center.Z + vz * cos + cz * sin + kz * dot * (1 - cos));
        }
    }
}
