/*
 * Keeps four image-load flags, all false at first, and IsImageLoading reports true only once a
 * caller has set every one of them.
 */
using System;
using UnityEngine;

public class LoadingImagesCheck
{
    public bool[] arrImageLoading = null;

	// Use this for initialization
	public LoadingImagesCheck ()
    {
        arrImageLoading = new bool[4];
        Array.Clear(arrImageLoading, 0, arrImageLoading.Length);
	}

    public bool IsImageLoading()
    {
        return arrImageLoading[0] && arrImageLoading[1] && arrImageLoading[2] && arrImageLoading[3];
    }
}
