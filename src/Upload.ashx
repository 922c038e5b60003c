<%@ WebHandler Language="C#" Class="Upload" %>
