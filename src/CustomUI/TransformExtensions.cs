using UnityEngine;

namespace CustomUI
{
    public static class TransformExtensions
    {
        /// <summary>
        /// The component T of the first descendant with the name, searched depth first.
        /// </summary>
        public static T FindObject<T>(this Transform transform, string name)
        {
            for (int i = 0; i < transform.childCount; ++i)
            {
                Transform child = transform.GetChild(i);

                if (child.name == name)
                {
                    return child.GetComponent<T>();
                }

                T found = child.FindObject<T>(name);

                if (found != null)
                {
                    return found;
                }
            }

            return default(T);
        }
    }
}
