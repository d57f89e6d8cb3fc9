/*
 * Concrete HttpClientBase with no additions; it only supplies a public constructor.
 */
using UnityEngine;

public class HttpClientOperator : HttpClientBase
{
    public HttpClientOperator()
    {

    }
}
